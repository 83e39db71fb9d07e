/*
 * Holds an amount per currency byte code. GetAmount returns 0 for an unknown code, while Pay and
 * Earn index the code directly and so throw KeyNotFoundException unless it already has an entry;
 * each stores the value Clamper returns.
 */
using System.Collections.Generic;


namespace EvtaRio.Library
{
    public class ResourceDataDictionary : Dictionary<byte, int>
    {
        public int GetAmount(byte pCurrencyCode)
        {
            if (ContainsKey(pCurrencyCode))
            {
                return this[pCurrencyCode];
            }
            return 0;
        }

        public void Pay(byte pCurrencyCode, int pAmount)
        {
            int value = Clamper.SubtractClamp(this[pCurrencyCode], pAmount);
            this[pCurrencyCode] = value;
        }

        public void Earn(byte pCurrencyCode, int pAmount, int pMaximum)
        {
            int value = Clamper.AddClamp(this[pCurrencyCode], pAmount, pMaximum);
            this[pCurrencyCode] = value;
        }
    }
}
