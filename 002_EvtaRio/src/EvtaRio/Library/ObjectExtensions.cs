/*
 * Number conversions used on settings text and values: text is parsed with the invariant culture,
 * fractions are cut toward zero, and an enum gives its underlying number.
 */
using System;
using System.Globalization;

namespace EvtaRio.Library
{
	public static class ObjectExtensions
	{
		public static int ToInt(this string pValue)
		{
			return int.Parse(pValue, CultureInfo.InvariantCulture);
		}

		public static int ToInt(this float pValue)
		{
			return (int)pValue;
		}

		public static int ToInt(this double pValue)
		{
			return (int)pValue;
		}

		public static int ToInt(this Enum pValue)
		{
			return Convert.ToInt32(pValue);
		}

		public static float ToFloat(this string pValue)
		{
			return float.Parse(pValue, CultureInfo.InvariantCulture);
		}

		public static float ToFloat(this int pValue)
		{
			return pValue;
		}

		public static float ToFloat(this double pValue)
		{
			return (float)pValue;
		}
	}
}
