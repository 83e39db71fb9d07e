/*
 * The UI text component the game's screens use; it is a Text, so it also serves where a Text is
 * looked up.
 */
using UnityEngine.UI;

public class RisingText : Text
{
}
