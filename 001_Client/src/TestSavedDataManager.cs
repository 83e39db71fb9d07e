/*
 * Exercises the shared SavedDataManager singleton: Start creates a set named "Test", and the
 * buttons save and fetch a TestData record under its "player" key. Load passes a factory that
 * builds an empty record when none exists, plus a callback that gets the result. Every message is
 * appended to one StringBuilder, so the label shows the whole history of the session.
 */
using EvtaRio.Library;
using System.Text;
using UnityEngine;

public class TestSavedDataManager : MonoBehaviour
{
    StringBuilder stringBuilder = new StringBuilder();

    private void Start()
    {
        Singleton<SavedDataManager>.Instance.CreateSavedData("Test", "Test");
    }

    private void OnGUI()
    {
        if (GUILayout.Button("Save", GUILayout.Width(100), GUILayout.Height(50)))
        {
            TestData data = new TestData() { Name = "Tester", Level = 100 };

            Singleton<SavedDataManager>.Instance.SetData("Test", "player", data, () =>
            {
                PrintDebugMessage("Save Done!");
            });
        }

        if (GUILayout.Button("Load", GUILayout.Width(100), GUILayout.Height(50)))
        {
            Singleton<SavedDataManager>.Instance.GetOrCreateData<TestData>("Test", "player", () =>
            {
                PrintDebugMessage("Create Default Data.");
                return new TestData() { Name = string.Empty, Level = 0 };
            }, (pData) =>
            {
                PrintDebugMessage("Load Done! Data: " + pData.ToDebugMessage());
            });
        }

        GUILayout.Space(20);
        GUILayout.Label(stringBuilder.ToString());
    }

    void PrintDebugMessage(string pMessage)
    {
        stringBuilder.AppendLine(pMessage);
    }

    class TestData
    {
        [Newtonsoft.Json.JsonProperty]
        public string Name;

        [Newtonsoft.Json.JsonProperty]
        public int Level;

        /// <summary>
        /// Each field starts with a newline, so it shows on its own line after the "Load Done!"
        /// prefix.
        /// </summary>
        public string ToDebugMessage()
        {
            string result = string.Empty;
            result += "\nName: " + Name;
            result += "\nLevel: " + Level;
            return result;
        }
    }
}
