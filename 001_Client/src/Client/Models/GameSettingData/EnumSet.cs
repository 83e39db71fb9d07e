/*
 * Enumerations for weapon groups, currency kinds, goods purchase type and weapon spawn timing; a
 * single AISA member makes up MonsterGroup.
 */
namespace Client.Models.GameSettingData
{
    public enum MonsterGroup
	{
        AISA = 0,
    }
    public enum WeaponGroup
	{
        COLD = 0,
        HOT = 1,
        SPELL = 2,
        SPECIAL = 3,
    }

    //Monster GenreData For Book
    public enum ResourceType : byte
    {
		NONE = 0,
		COIN = 1,
        DIAMOND = 2,
		CASH = 3,
    }

	//武器购买方式
	public enum GoodsType
    {
		IAP,
    }

    // 武器出現時機
    public enum SpawnTiming
    {
        /// <summary>
        /// Numbering starts at 1, so the later members run 2 to 7 and the default value 0 names no
        /// member.
        /// </summary>
        CHANGE_WEAPON = 1,
        CLICK_MONSTER,
        CLICK_SPACE,
        HOLD_DOWN_SPACE,
        SWIPED,
        CLICK_MONSTER_AND_CLICK_SPACE,
        CHANGE_WEAPON_POSITION
    }
}
