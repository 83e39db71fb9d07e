/*
 * Marks a purchase as first, not first, or unset.
 */
using UnityEngine;

namespace Client.Report
{
    public enum PurchaseFlag
    {
        NONE,
        FIRST_PURCHASE,
        NOT_FIRST_PURCHASE, 
    }
}
