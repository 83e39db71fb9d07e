/*
 * Copies a fixed two-line template to the system clipboard through UniClipboard when the button is
 * pressed.
 */
using UnityEngine;

public class TestClipboard : MonoBehaviour
{
    private string debugMessage = string.Empty;

    private void OnGUI()
    {
        if (GUILayout.Button("Copy to clipboard", GUILayout.Width(150f), GUILayout.Height(50f)))
        {
            UniClipboard.SetText("1.Your ID: \n2.Device ID: ");
            // Set once and never cleared, so the confirmation stays on screen.
            debugMessage = "Copy Done!";
        }
        GUILayout.Label(debugMessage);
    }
}
