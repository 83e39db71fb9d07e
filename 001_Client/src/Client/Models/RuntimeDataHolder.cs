/*
 * A singleton holding the live PlayerData. DoInitialization creates the Auto-saved slot under
 * SavedData, loads or creates the player record, and runs CheckData; only then does it subscribe
 * to the save-related events. UNLOCK_WEAPON, EARN_RESOURCE and SAVE_PLAYER_DATA all save locally
 * and then back up to the cloud, while ONLY_SAVE_TO_LOCAL_DATA skips the backup.
 */
namespace Client.Models
{
    using Client.Event;
    using Client.Models.DataHelper;
    using Client.Models.SavedDataStructure;
    using EvtaRio.Library;

    public class RuntimeDataHolder : Singleton<RuntimeDataHolder>
    {
        /// <summary>
        /// This is null until the load callback in DoInitialization runs; a save with null data
        /// returns early in UpdatePlayerData.
        /// </summary>
        public PlayerData PlayerData { get; private set; }

        private const string FOLDER = "SavedData";

        private const string SLOT_NAME = "Auto-saved";

        public void DoInitialization()
        {
            Singleton<SavedDataManager>.Instance.CreateSavedData(FOLDER, SLOT_NAME);
            PlayerDataHelper.GetOrCreatePlayerData(SLOT_NAME, (pPlayerData) =>
            {
                this.PlayerData = pPlayerData;
                PlayerData.CheckData();
                EventCenter.AddListener(GameEvent.UNLOCK_WEAPON, OnWeaponUnlocked);
                EventCenter.AddListener(GameEvent.EARN_RESOURCE, OnResourceEarned);
                EventCenter.AddListener(GameEvent.SAVE_PLAYER_DATA, OnSavePlayerData);
                EventCenter.AddListener(GameEvent.ONLY_SAVE_TO_LOCAL_DATA, OnOnlySaveToLocalData);
            });
        }

        public void SetPlayerData(PlayerData pPlayerData)
        {
            // Replaces the data without saving it; the new data is written on the next save event.
            this.PlayerData = pPlayerData;
        }

        private void OnResourceEarned(EventData pData)
        {
            SavePlayerData();
        }

        private void OnWeaponUnlocked(EventData pData)
        {
            SavePlayerData();
        }

        private void OnSavePlayerData(EventData pData)
        {
            SavePlayerData();
        }
        private void OnOnlySaveToLocalData(EventData pData)
        {

            PlayerDataHelper.UpdatePlayerData(SLOT_NAME, PlayerData, null);

        }

        public void SavePlayerData()
        {
            PlayerDataHelper.UpdatePlayerData(SLOT_NAME, PlayerData, () =>
            {
                // The backup starts only in the local save's completion callback, so the cloud
                // copy follows a finished local write.
                CloudDataHelper.Backup(PlayerData);
            });

        }
    }
}
