/*
 * Tracks purchase progress: none, clicked, transaction succeeded or failed.
 */
using UnityEngine;

namespace Client.Report
{
    public enum PurchaseStep
    {
        NONE,
        CLICK,
        TRANSACTION_SUCCESS,
        TRANSACTION_FAIL,
    }
}
