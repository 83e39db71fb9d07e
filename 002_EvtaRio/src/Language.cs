/*
 * The languages the game has text for; a name is also the suffix of its localization file.
 */
public enum Language
{
	English,
	TraditionalChinese,
}
