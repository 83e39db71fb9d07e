/*
 * Reads and changes the saved player data. It loads or creates the "player" record in a save slot,
 * adds and spends resources, grants rewards from setting tables, and builds weapon and monster
 * lookups from the ids the player owns. Resource changes go through ResourceDataContainer, keyed
 * by the ResourceType cast to byte. Earn and Pay then raise a COIN or DIAMOND event with the new
 * total. Only Earn raises SAVE_PLAYER_DATA; Pay and AddReward leave saving to the caller.
 */
namespace Client.Models.DataHelper
{
    using Client.Models.GameSettingData;
    using Client.Models.RuntimeDataStructure;
    using Client.Models.SavedDataStructure;
    using EvtaRio.Library;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public class PlayerDataHelper
    {
        /// <summary>
        /// The cap for coins and diamonds, passed to ResourceDataContainer.Earn; every other type
        /// gets int.MaxValue instead.
        /// </summary>
        private const int CURRENCY_MAX = 999999999;

        public static void GetOrCreatePlayerData(string pSlotName, Action<PlayerData> pDoneCallback)
        {
            // The default is passed as a delegate rather than built here, so SavedDataManager
            // decides whether to call it.
            SavedDataManager.CreateDelegate dg = () =>
            {
                return CreateDefaultPlayerData();
            };
            Singleton<SavedDataManager>.Instance.GetOrCreateData(pSlotName, "player", dg, pDoneCallback);
        }


        public static PlayerData CreateDefaultPlayerData()
        {
            return TextLoader.LoadJsonFile<PlayerData>("DefaultPlayer");
        }

        /// <summary>
        /// Only COIN and DIAMOND raise an event; any other type, CASH included, is ignored. Callers
        /// in this class pass the new balance, not the change.
        /// </summary>
        public static void SendEvent(Client.Models.GameSettingData.ResourceType pResourceType, int pAmount)
        {
            switch (pResourceType)
            {
                case ResourceType.COIN:
                    EventCenter.Notify(Client.Event.GameEvent.RESOURCE_COIN, new Notification<int>(pAmount));
                    break;
                case ResourceType.DIAMOND:
                    EventCenter.Notify(Client.Event.GameEvent.RESOURCE_DIAMOND, new Notification<int>(pAmount));
                    break;
            }
        }

        public static void Earn(PlayerData pPlayerData, ResourceType pResourceType, int pAmount, bool saveData = true)
        {
            // The cap comes from GetMaximum, e.g. 999999999 for COIN; how the cap limits the sum
            // is up to the container.
            var max = GetMaximum(pResourceType);
            pPlayerData.ResourceDataContainer.Earn((byte)pResourceType, pAmount, max);

            // With saveData false no save is requested, but the resource event below is still
            // sent.
            if (saveData)
            {
                EventCenter.Notify(Client.Event.GameEvent.SAVE_PLAYER_DATA, null);
            }

            SendEvent(pResourceType, pPlayerData.ResourceDataContainer.GetAmount((byte)pResourceType));
        }

        public static int GetResourceAmount(PlayerData pPlayerData, ResourceType pResourceType)
        {
            return pPlayerData.ResourceDataContainer.GetAmount((byte)pResourceType);
        }

        public static bool Pay(PlayerData pPlayerData, ResourceType pResourceType, int pAmount)
        {
            // CASH is never deducted here and always reports success.
            if (pResourceType == ResourceType.CASH)
            {
                return true;
            }
            var amount = pPlayerData.ResourceDataContainer.GetAmount((byte)pResourceType);
            // Cannot afford, return the false.
            if (amount < pAmount)
            {
                return false;
            }
            // Because the check uses amount < pAmount, paying exactly the balance is allowed and
            // leaves zero. No save event is raised, so callers must save.
            pPlayerData.ResourceDataContainer.Pay((byte)pResourceType, pAmount);
            SendEvent(pResourceType, pPlayerData.ResourceDataContainer.GetAmount((byte)pResourceType));
            return true;
        }

        public static void AddGoods(ref PlayerData rPlayerData, GoodsType pGoodsType, string pGoodsId)
        {
            // Only IAP goods map to a reward id; any other goods type yields an empty id, which is
            // still passed on to AddReward.
            var rewardId = GetRewardId(pGoodsType, pGoodsId);
            AddReward(ref rPlayerData, rewardId);
        }

        public static void AddAdvertisementReward(ref PlayerData rPlayerData)
        {
            // The Setting value of the Advertisement_Reward config row holds a RewardData id.
            var configData = GameSettingDataManager.GetData<ConfigData>(ConfigType.Advertisement_Reward.ToString());
            var id = configData.Setting;
            AddReward(ref rPlayerData, id);
        }

        static string GetRewardId(GoodsType pGoodsType, string pGoodsId)
        {
            switch (pGoodsType)
            {
                case GoodsType.IAP:
                    var iapData = GameSettingDataManager.GetData<IAPGoodsData>(pGoodsId);
                    return iapData.RewardID;
            }
            return string.Empty;
        }

        /// <summary>
        /// Looks the reward up by id, then adds its amount to the matching resource with the same
        /// cap Earn uses. It raises no resource event and requests no save.
        /// </summary>
        public static void AddReward(ref PlayerData rPlayerData, string pRewardId)
        {
            var data = GameSettingDataManager.GetData<RewardData>(pRewardId);
            AddReward(ref rPlayerData, data);
        }

        private static void AddReward(ref PlayerData rPlayerData, RewardData pReward)
        {
            var max = GetMaximum(pReward.RewardType);
            rPlayerData.ResourceDataContainer.Earn((byte)pReward.RewardType, pReward.RewardAmount, max);
        }

        private static int GetMaximum(ResourceType pResourceType)
        {
            // COIN and DIAMOND share CURRENCY_MAX; CASH and any other type get int.MaxValue.
            switch (pResourceType)
            {
                case ResourceType.COIN:
                case ResourceType.DIAMOND:
                    return CURRENCY_MAX;
                case ResourceType.CASH:
                    return int.MaxValue;
            }
            return int.MaxValue;
        }

        public static Dictionary<string, WeaponItemData> GetWeaponItemContainer(PlayerData pPlayerData)
        {
            var weaponItemContainer = new Dictionary<string, WeaponItemData>();
            // WeaponContainer maps weapon id to level. For example, id 101 at level 3 pairs
            // WeaponData 101 with WeaponUpgradeData "101_3".
            foreach (var kvp in pPlayerData.WeaponContainer)
            {
                var weaponItemData = GetWeaponItemData(kvp.Key, kvp.Value);
                weaponItemContainer.Add(kvp.Key, weaponItemData);
            }
            return weaponItemContainer;
        }

        public static Dictionary<string, MonsterDataList> GetMonsterContainer(PlayerData pPlayerData)
        {
            var monsterContainer = new Dictionary<string, MonsterDataList>();
            // Only the keys of MonsterContainer are used; their values are ignored.
            foreach (var kvp in pPlayerData.MonsterContainer)
            {
                var monsterData = GetMonsterItemData(kvp.Key);
                monsterContainer.Add(kvp.Key, monsterData);
            }
            return monsterContainer;
        }

        public static WeaponItemData GetWeaponItemData(string pId, int pLevel)
        {
            var main = GameSettingDataManager.GetData<WeaponData>(pId);
            var key = string.Format("{0}_{1}", pId, pLevel);
            var sub = GameSettingDataManager.GetData<WeaponUpgradeData>(key);
            return new WeaponItemData(main, sub);
        }

        public static MonsterDataList GetMonsterItemData(string pId)
        {
            return GameSettingDataManager.GetData<MonsterDataList>(pId);
        }

        public static void UpdatePlayerData(string pSlotName, PlayerData pPlayerData, Action pDoneCallback)
        {
            // Null data returns without calling pDoneCallback.
            if (pPlayerData == null) { return; }
            Singleton<SavedDataManager>.Instance.SetData(pSlotName, "player", pPlayerData, pDoneCallback);
        }
    }

}
