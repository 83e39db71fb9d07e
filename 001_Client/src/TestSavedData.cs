/*
 * Drives one SavedData instance from IMGUI buttons: Start creates it, the two Save buttons put a
 * TestData record under "PlayerData" and save, and Load clears the data, loads, then reads that
 * record back. Results reach the screen only through DebugMessage, which the callbacks set and
 * later OnGUI calls draw.
 */
using Client.Models.GameSettingData;
using Client.Models.RuntimeDataStructure;
using Client.Models.SavedDataStructure;
using Newtonsoft.Json;
using EvtaRio.Library;
using UnityEngine;

public class TestSavedData : MonoBehaviour
{
    SavedData savedData;

    string DebugMessage = string.Empty;

    private void Start()
    {
        savedData = new SavedData("Test", "Test");
        Debug.Log(savedData.ToTaskDebugMessage());
    }

    private void OnGUI()
    {
        // Keeps the buttons below from touching savedData before Start has created it.
        if (savedData == null) return;

        if (GUILayout.Button("Delete Keys"))
        {
            savedData.DeleteKeys();
            Debug.Log(savedData.ToTaskDebugMessage());
        }

        if (GUILayout.Button("Save", GUILayout.Width(100), GUILayout.Height(50)))
        {
            TestData data = new TestData() { Name = "Tester", Level = 100 };
            savedData.SetData("PlayerData", data);

            savedData.Save(() =>
            {
                DebugMessage = "Save & Backup Done!";
            });
        }

        // Writes other values under the same key, so a following Load shows which of the two saves
        // was kept.
        if (GUILayout.Button("Save 2", GUILayout.Width(100), GUILayout.Height(50)))
        {
            TestData data = new TestData() { Name = "Tester2", Level = 200 };
            savedData.SetData("PlayerData", data);

            savedData.Save(() =>
            {
                DebugMessage = "Save & Backup Done!";
            });
        }

        if (GUILayout.Button("Load", GUILayout.Width(100), GUILayout.Height(50)))
        {
            // Clearing first keeps the shown Name and Level from being the ones an earlier SetData
            // left in memory.
            savedData.ClearData();

            savedData.Load(() =>
            {
                TestData loadData = savedData.GetData<TestData>("PlayerData");
                DebugMessage = string.Empty;
                DebugMessage += "\nName: " + loadData.Name;
                DebugMessage += "\nLevel: " + loadData.Level;
            });
        }

        if (!string.IsNullOrEmpty(DebugMessage))
        {
            GUILayout.Label("Result: " + DebugMessage);
        }
    }

    /// <summary>
    /// Record stored under "PlayerData"; JsonProperty marks both fields for Newtonsoft.Json.
    /// </summary>
    class TestData
    {
        [JsonProperty]
        public string Name;

        [JsonProperty]
        public int Level;
    }
}
