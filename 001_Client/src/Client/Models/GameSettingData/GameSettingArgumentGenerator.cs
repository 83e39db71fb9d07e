/*
 * Builds a new map from each settings row type to the name of the file its rows come from, read
 * off each type's SETTING_FILE constant. Nine types are listed, and a type left out has no file
 * name in this map. Listing a type twice would throw ArgumentException when the initializer runs.
 */
namespace Client.Models.GameSettingData
{
    using System;
    using System.Collections.Generic;

    public class GameSettingArgumentGenerator
    {
        public static Dictionary<System.Type, string> CreateArgumentsContainer()
        {
            return new Dictionary<System.Type, string>()
            {
                { typeof (ConfigData), ConfigData.SETTING_FILE },
                { typeof (RewardData), RewardData.SETTING_FILE },
                { typeof (IAPGoodsData), IAPGoodsData.SETTING_FILE },
                { typeof (MonsterDataList), MonsterDataList.SETTING_FILE },

                { typeof (WeaponUpgradeData), WeaponUpgradeData.SETTING_FILE },
                { typeof (StageData), StageData.SETTING_FILE },
                { typeof (WeaponData), WeaponData.SETTING_FILE },
                { typeof (MonsterHitData), MonsterHitData.SETTING_FILE },
                { typeof (ShopData), ShopData.SETTING_FILE },
            };
        }
    }
}
