/*
 * Sends the player's save data to the cloud server and fetches it back. Backup turns the
 * PlayerData into a BackupPlayerDataRequestDTO and only logs the boolean reply. Restore sends the
 * social platform id, parses the returned JSON back into PlayerData, and hands the result to the
 * caller's callback.
 */
namespace Client.Models
{
    using Client.Models.DataTransferObject;
    using Client.Models.SavedDataStructure;
    using Newtonsoft.Json;
    using EvtaRio.Library;
    using EvtaRio.Library.DataTransmission;
    using System;
    using UnityEngine;

    public class CloudDataHelper
    {
        public static void Backup(PlayerData pPlayerData)
        {
            // Null data or an empty ID ends the backup silently, since the ID is what gets sent as
            // PlayerId.
            if (pPlayerData == null) { return; }
            if (string.IsNullOrEmpty(pPlayerData.ID)) { return; }
            Debug.Log("Backup Player Data.");
            // The category is sent empty, and the DTO turns the data into JSON right here, so
            // later changes to pPlayerData are not part of this request.
            var request = new BackupPlayerDataRequestDTO(pPlayerData.ID, string.Empty, pPlayerData);
            MonoBehaviorSingleton<TransmissionHandler>.Instance.SendThenReceive<BoolResponseDTO>(request, (pResponse) =>
            {
                Debug.Log(string.Format("Backup Result: {0}", pResponse.Result));
            });
        }

        public static void Restore(string pSocialPlatformId, Action<PlayerData> pDoneCallback)
        {
            // An empty id returns without ever invoking pDoneCallback.
            if (string.IsNullOrEmpty(pSocialPlatformId)) { return; }
            var request = new RestorePlayerDataRequestDTO(pSocialPlatformId, string.Empty);
            MonoBehaviorSingleton<TransmissionHandler>.Instance.SendThenReceive<RestorePlayerDataResponseDTO>(request, (pResponse) =>
            {
                Debug.Log(string.Format("Restore Result: {0}", pResponse.JsonData));
                // backupData stays null when the JSON fails to parse, so the callback receives
                // null rather than the error.
                PlayerData backupData = null;
                try
                {
                    backupData = JsonConvert.DeserializeObject<PlayerData>(pResponse.JsonData);
                }
                catch (System.Exception e)
                {
                    Debug.LogError(e.ToString());
                }

                pDoneCallback?.Invoke(backupData);
            });
        }
    }
}
