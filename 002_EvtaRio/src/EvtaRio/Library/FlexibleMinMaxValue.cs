/*
 * An int value whose maximum can change. Raising the max by n also raises the value by n: max 10
 * and value 8, plus 5, gives 15 and 13.
 */
using UnityEngine;
using DG.Tweening;

namespace EvtaRio.Library
{
	public class FlexibleMinMaxValue : BaseMinMaxValue
	{
		public FlexibleMinMaxValue(int pMaxValue) : base (pMaxValue) {}

		public void ChangeMaxValue(int pChangeValue)
		{
			MaxValue += pChangeValue;
			if(pChangeValue > 0)
			{
				ChangeValue(pChangeValue);
			}

			if(Value > MaxValue)
			{
				SetValue(Value);
			}
		}

		public override void ChangeValue(int pValue)
		{
			int currentValue = Value + pValue;
			SetValue (currentValue);
		}
	}
}
