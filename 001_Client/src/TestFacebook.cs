/*
 * Initializes SocialPlatformHandler.SocialPlatform in Awake and starts a login from a button. The
 * result callback logs either the returned platform ID or a failure into an on-screen message
 * list.
 */
using UnityEngine;
using Client.SocialPlatform;
using System.Text;

public class TestFacebook : MonoBehaviour
{
    private StringBuilder stringBuilder = new StringBuilder();

    private void Awake()
    {
        SocialPlatformHandler.SocialPlatform.DoInitialization();
    }

    private void OnGUI()
    {
        if (GUILayout.Button("FB Login", GUILayout.Width(150f)))
        {
            SocialPlatformHandler.SocialPlatform.LogIn(OnLogInResult);
        }

        GUILayout.Label("= Debug Messages =");
        GUILayout.Label(stringBuilder.ToString());
    }

    private void OnLogInResult(string pSocialPlatformId)
    {
        // An empty or null ID counts as a failed login.
        if (string.IsNullOrEmpty(pSocialPlatformId))
        {
            ShowDebugMessage("Log In Fail!");
            return;
        }

        ShowDebugMessage("FB ID: " + pSocialPlatformId);
    }

    private void ShowDebugMessage(string pMessage)
    {
        stringBuilder.AppendLine(pMessage);
    }
}
