/*
 * Backs up and restores a test player record through TransmissionHandler. Start configures
 * networking for the remote server. Backup sends TestPlayerData with Level 1 under "TestPlayer"
 * and logs the boolean result. Restore asks for the same ID and deserializes the returned JSON, so
 * a backup followed by a restore logs Level 1.
 */
using UnityEngine;
using EvtaRio.Library.DataTransmission;
using EvtaRio.Library;
using Client.Network;
using Client.Models.DataTransferObject;
using Newtonsoft.Json;

/// <summary>
/// Its shape must match the JSON that Restore receives, because the reply is deserialized into this
/// type.
/// </summary>
public class TestPlayerData
{
    public int Level;
}

public class TestDataTransmission : MonoBehaviour
{
    private void Start()
    {
        // Must run before either button, because both rely on the transmission setup made here.
        NetworkFactory.Manufacture(TransmissionMode.REMOTE_SERVER);
    }

    private void OnGUI()
    {
        GUILayout.Label("= Player Data =");
        if (GUILayout.Button("Backup"))
        {
            TestPlayerData testPlayerData = new TestPlayerData();
            testPlayerData.Level = 1;

            BackupPlayerDataRequestDTO request = new BackupPlayerDataRequestDTO("TestPlayer", string.Empty, testPlayerData);
            // SendThenReceive pairs the request with a typed reply; the delegate runs once the
            // BoolResponseDTO arrives.
            MonoBehaviorSingleton<TransmissionHandler>.Instance.SendThenReceive<BoolResponseDTO>(request, delegate (BoolResponseDTO pResponse)
            {
                Debug.Log($"Backup Result: {pResponse.Result}");
            });
        }

        if(GUILayout.Button("Restore"))
        {
            RestorePlayerDataRequestDTO request = new RestorePlayerDataRequestDTO("TestPlayer", string.Empty);
            MonoBehaviorSingleton<TransmissionHandler>.Instance.SendThenReceive<RestorePlayerDataResponseDTO>(request, delegate(RestorePlayerDataResponseDTO pResponse)
            {
                // An empty or null JsonData means nothing is stored under this ID.
                if(string.IsNullOrEmpty(pResponse.JsonData))
                {
                    Debug.Log("Player data not found!");
                }
                else
                {
                    TestPlayerData restorePlayerData = JsonConvert.DeserializeObject<TestPlayerData>(pResponse.JsonData);
                    Debug.Log($"Player Level: {restorePlayerData.Level}");
                }
            });
        }
    }
}
