/*
 * Labels a shop item interaction as none, shown, or clicked.
 */
using UnityEngine;

namespace Client.Report
{
    public enum GoodsInteraction
    {
        NONE,
        SHOW,
        CLICK,
    }
}
