/*
 * Round-trips a small record through AsyncFileIO. Save serializes a fixed TestData to JSON and
 * writes it to "Test.json" under "Test". Load reads the text back and deserializes it. Both
 * callbacks only set DebugMessage, which the next OnGUI pass shows.
 */
using UnityEngine;
using EvtaRio.Library;
using Newtonsoft.Json;

public class TestAsyncFileIO : MonoBehaviour
{
    AsyncFileIO FileIO;
    string DebugMessage = string.Empty;

    private void Start()
    {
        FileIO = new AsyncFileIO("Test", "Test.json");
    }

    private void OnGUI()
    {
        // FileIO is created in Start, so no buttons are drawn until it exists.
        if (FileIO == null) return;
        if (GUILayout.Button("Save", GUILayout.Width(100f), GUILayout.Height(50f)))
        {
            TestData data = new TestData();
            data.Name = "Tester";
            data.Level = 100;

            var result = JsonConvert.SerializeObject(data);

            // The write is asynchronous; "Save Done!" appears only once its callback runs.
            FileIO.Write(result, () => 
            {
                DebugMessage = "Save Done!";
            });
        }

        if (GUILayout.Button("Load", GUILayout.Width(100f), GUILayout.Height(50f)))
        {
            FileIO.Read((result)=> 
            {
                // Expects the text written by Save; Load shows Name "Tester" and Level 100 after a
                // save.
                TestData data = JsonConvert.DeserializeObject<TestData>(result);
                DebugMessage = string.Empty;
                DebugMessage += $"\nName: {data.Name}";
                DebugMessage += $"\nLevel: {data.Level}";
            });
        }

        if (!string.IsNullOrEmpty(DebugMessage))
        {
            GUILayout.Label(("Result: " + DebugMessage));
        }
    }

    private class TestData
    {
        [JsonProperty]
        public string Name;
        [JsonProperty]
        public int Level;
    }
}
