/*
 * Holds one player's saved progress as JSON properties: resources, owned weapons and monsters,
 * per-stage timestamps, purchase counts and the selected weapon. The setters are private, so
 * Newtonsoft fills them on load while game code changes them through the methods here. CheckData
 * should run after loading, because the other methods read the containers directly and would throw
 * on one left null. Stage entries store the Unix-second time of the next claim, written by
 * UpdateStageTime and read by the countdown methods; 0 means the stage was added but never timed.
 */
using EvtaRio.Library;
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Client.Models.DataHelper;

namespace Client.Models.SavedDataStructure {
    public class PlayerData {
        public const string TABLE_NAME = "player";
        public const string SETTING_FILE = "DefaultPlayer";

        public PlayerData() {
        }

        /// <summary>
        /// JsonProperty lets Newtonsoft assign these properties through their private setters when
        /// deserializing.
        /// </summary>
        [JsonProperty]
        public string ID { get; private set; }

        /// <summary>
        /// 玩家資源資訊。
        /// </summary>
        [JsonProperty]
        public ResourceDataDictionary ResourceDataContainer { get; private set; }

        /// <summary>
        /// 玩家武器資訊。
        /// </summary>
        [JsonProperty]
        public Dictionary<string, int> WeaponContainer { get; private set; }

        /// <summary>
        /// 玩家怪物資訊。
        /// </summary>
        [JsonProperty]
        public Dictionary<string, int> MonsterContainer { get; private set; }

        /// <summary>
        /// 最後可手動的Timestamp時間
        /// </summary>
        [JsonProperty]
        public Dictionary<string, long> StageContainer { get; private set; }

        /// <summary>
        /// 狀態-表示有無繳過
        /// </summary>
        [JsonProperty]
        public Dictionary<string, int> PurchaseStatisticsContainer { get; private set; }

        /// <summary>
        /// 狀態-主介面武器
        /// </summary>
        [JsonProperty]
        public string SelectWeapon { get; set; }

        public void CheckData()
        {
            // A fresh default player supplies the seed values; its dictionaries are copied rather
            // than shared, so later Adds here do not alter that default instance.
            PlayerData pEmptyData = PlayerDataHelper.CreateDefaultPlayerData();

            if (ResourceDataContainer == null)
            {
                // Resources start empty rather than from the default player.
                ResourceDataContainer = new ResourceDataDictionary();
            }

            if (WeaponContainer == null)
            {
                WeaponContainer = new Dictionary<string, int>(pEmptyData.WeaponContainer);
            }

            if (MonsterContainer == null)
            {
                // The default's monster dictionary may be null, so this falls back to an empty
                // one; the weapon and stage copies have no such check and need the default to
                // supply them.
                if (pEmptyData.MonsterContainer == null)
                {
                    MonsterContainer = new Dictionary<string, int>();
                }
                else
                {
                    MonsterContainer = new Dictionary<string, int>(pEmptyData.MonsterContainer);
                }
            }

            if (StageContainer == null)
            {
                StageContainer = new Dictionary<string, long>(pEmptyData.StageContainer);
            }

            if (PurchaseStatisticsContainer == null)
            {
                // Purchases start empty, so every product reads as a first purchase.
                PurchaseStatisticsContainer = new Dictionary<string, int>();
            }

            pEmptyData = null;
        }

        public void SetID(string pID) {
            ID = pID;
        }

        /// <summary>
        /// 擁有指定武器。
        /// </summary>
        public void AddWeapon(string pID, int level)
        {
            // A duplicate add is ignored, so the level from the first add is kept.
            if (WeaponContainer.ContainsKey(pID)) {
                return;
            }

            WeaponContainer.Add(pID, level);
        }

        /// <summary>
        /// 是否有指定武器。
        /// </summary>
        public bool HasWeapon(string pID)
        {
            return WeaponContainer.ContainsKey(pID);
        }

        /// <summary>
        /// 取得預設武器。
        /// </summary>
        public string GetDefaultWeaponID()
        {
            // Returns the first key the enumeration yields and throws when no weapon is owned.
            foreach (var weaponKvp in WeaponContainer)
            {
                return weaponKvp.Key;
            }

            throw new Exception("Weapon container can't be empty.");
        }

        /// <summary>
        /// 擁有指定怪物。
        /// </summary>
        public void AddMonster(string pID)
        {
            if (MonsterContainer.ContainsKey(pID))
            {
                return;
            }

            // Monsters are stored with the value 1; only key presence is read here.
            MonsterContainer.Add(pID, 1);
        }
        /// <summary>
        /// 是否有指定怪物。
        /// </summary>
        public bool HasMonster(string pID)
        {
            return MonsterContainer.ContainsKey(pID);
        }

        /// <summary>
        /// 擁有指定關卡。
        /// </summary>
        public void AddStage(string pID)
        {
            if (!StageContainer.ContainsKey(pID)) {
                // A new stage gets 0, so HasPassStage reads false until UpdateStageTime sets a
                // time.
                StageContainer.Add(pID, 0);
            }
        }

        public void UpdateStageTime(string pID, long goldTime) {
            if (!StageContainer.ContainsKey(pID)) {
                return;
            }
            // Unknown stages are ignored; otherwise, with now at 1,000,000 and goldTime 3,600, the
            // stored next-claim time becomes 1,003,600.
            StageContainer[pID] = GetNowTimeTotalSeconds() + goldTime;
        }

        /// <summary>
        /// 是否有指定關卡。
        /// </summary>
        public bool HasStage(string pID)
        {
            return StageContainer.ContainsKey(pID);
        }

        public bool HasPassStage(string pID)
        {
            if (StageContainer.ContainsKey(pID))
            {
                // 0 marks a stage that was added but never timed.
                if (StageContainer[pID] == 0) {
                    return false;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// 取得指定關卡下次可領取之時間戳。
        /// </summary>
        public long GetStageNextGoldTime(string pID)
        {
            long pTime = 0;
            // TryGetValue leaves 0 for a missing stage, so an unknown stage reads as already timed
            // out.
            StageContainer.TryGetValue(pID, out pTime);
            return pTime;
        }


        /// <summary>
        /// 取得現在時間戳換成秒
        /// </summary>
        private long GetNowTimeTotalSeconds()
        {
            // Seconds since 1970-01-01 UTC, truncated to a whole number.
            return (long)(System.DateTime.UtcNow - new System.DateTime(1970, 1, 1)).TotalSeconds;
        }



        /// <summary>
        /// 取得指定場佈倒數時間
        /// </summary>
        public long GetStageCountdownTime(string pID)
        {
            long pTime = GetStageNextGoldTime(pID) - GetNowTimeTotalSeconds();
            // Clamped at zero: with next time 1,003,600 and now 1,003,700 the difference is -100,
            // so 0 is returned.
            return pTime < 0 ? 0 : pTime;
        }



        /// <summary>
        /// 指定場地是否計時時間結束
        /// </summary>
        public bool IsStageCountdownTimeout(string pID)
        {
            long pTime = GetStageNextGoldTime(pID) - GetNowTimeTotalSeconds();
            // The test is strict, so at exactly zero seconds left this returns false while
            // GetStageCountdownTime already returns 0.
            if (pTime < 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 指定場地是否計時時間結束,並取得剩下時間
        /// </summary>
        public bool IsStageCountdownTimeout(string pID, ref string info)
        {
            long pTime = GetStageNextGoldTime(pID) - GetNowTimeTotalSeconds();
            if (pTime < 0)
            {
                // On timeout the text comes from localization entry 40103 instead of a countdown.
                info = LocalizationManager.Instance.GetLocalizedString(40103);
                return true;
            }
            TimeSpan span = TimeSpan.FromSeconds(pTime);
            // < 1hour
            if (pTime < TimeSpan.SecondsPerHour)
            {
                // Under an hour only minutes and seconds are shown, e.g. 125 seconds.
                info = span.ToCustomString("[m]:[s]");

            }
            else
            {
                // From an hour up the hours are shown too, e.g. 3,725 seconds.
                info = span.ToCustomString("[h]:[m]:[s]");
            }

            return false;

        }

        /// <summary>
        /// 判斷該商品是否為第一次購買
        /// </summary>
        public bool IsFirstPurchase(string pID)
        {
            // A missing product counts as 0, so it is a first purchase.
            if (GetPurchaseCount(pID) == 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 取得有無購買/0:無/1:有
        /// </summary>
        public int GetPurchaseCount(string pID)
        {
            if (PurchaseStatisticsContainer.ContainsKey(pID))
            {
                return PurchaseStatisticsContainer[pID];
            }
            return 0;
        }

        /// <summary>
        /// 增加購買
        /// </summary>
        public void AddPurchaseCount(string pID)
        {
            // A missing product is added at 0 and then incremented, so its first purchase stores
            // 1.
            if (!PurchaseStatisticsContainer.ContainsKey(pID))
            {
                PurchaseStatisticsContainer.Add(pID, 0);
            }
            PurchaseStatisticsContainer[pID] += 1;
        }
    }
}
