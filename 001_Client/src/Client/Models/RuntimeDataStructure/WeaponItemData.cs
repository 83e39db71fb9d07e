/*
 * Pairs a weapon's WeaponList row with its WeaponUpgradeData row for one level, as built by
 * PlayerDataHelper.GetWeaponItemData.
 */
namespace Client.Models.RuntimeDataStructure
{
    using Client.Models.GameSettingData;

    public class WeaponItemData
    {
        public WeaponItemData(WeaponData pMain, WeaponUpgradeData pSub)
        {
            this.Main = pMain;
            this.Sub = pSub;
        }

        public WeaponData Main { get; private set; }

        public WeaponUpgradeData Sub { get; private set; }
    }
}
