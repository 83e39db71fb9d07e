/*
 * Labels why a purchase began: none, store opened, or currency short.
 */
using UnityEngine;

namespace Client.Report
{
    public enum BuyMotivation
    {
        NONE,
        OPEN_STORE,
        CURRENCY_IS_NOT_ENOUGH, 
    }
}
