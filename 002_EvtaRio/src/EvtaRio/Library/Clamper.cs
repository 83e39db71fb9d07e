/*
 * Integer addition and subtraction kept inside a range: AddClamp stops at the given maximum and
 * SubtractClamp stops at 0, without overflowing on the way.
 */
using System;

namespace EvtaRio.Library
{
	public class Clamper
	{
		public static int AddClamp(int pValue, int pAmount, int pMaximum)
		{
			return (int)Math.Min((long)pValue + pAmount, pMaximum);
		}

		public static int SubtractClamp(int pValue, int pAmount)
		{
			return (int)Math.Max((long)pValue - pAmount, 0);
		}
	}
}
