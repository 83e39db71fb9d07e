/*
 * Reports whether a text contains any entry of a fixed word list as a substring. The input is
 * upper-cased first so that the Latin entries, stored in upper case, match in any case.
 */
using System;

public class BanWords
{
    private static String[] Ban = {"操", "屌", "幹", "淦", "嫩", "你老師", "你媽", "你娘", "你爹", "你爸", "他媽", "他爸", "她媽", "她爸", "它媽", "它爸",
                                   "他爹", "他娘", "她爹", "她娘", "它爹", "它娘", "雞掰", "雞雞", "三小", "老二", "射精",
                                    "FUCK", "NIGGER", "SUCK", "SHIT", "IDIOT"};

    public static bool HasBanWords(String checkstring)
    {
        checkstring = checkstring.ToUpper();
        for (int i = 0; i < Ban.Length; i++)
        {
            if (checkstring.Contains(Ban[i]))
            {
                return true;
            }
        }
        return false;
    }
}
