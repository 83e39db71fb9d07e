/*
 * Names of the game's music and sound clips; a name's text is the clip's file name under the
 * audio folders. The four spellings of "no sound" are one value (zero), so a field left unset means
 * no sound whichever spelling its check uses.
 */
namespace HitMonster.Game
{
	public enum AudioName
	{
		None = 0,
		Null = None,
		none = None,
		NONE = None,
		BGM,
		battle_begin,
		click_01,
		click_02,
		click_03,
		clock_01,
		lock_01,
		lock_02,
		treasure_01,
	}
}
