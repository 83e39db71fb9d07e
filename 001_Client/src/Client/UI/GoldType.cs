/*
 * Names three currency kinds: Gold, Rainbow and Diamond.
 */
using UnityEngine;

namespace Client.UI {
    public enum GoldType
    {
        Gold,
        Rainbow,
        Diamond
    }
}
