/*
 * Downloads a version file, a JSON object such as {"MinVersion": "1.1"}, and reports whether the
 * app version is below its MinVersion. A failed download is logged by WWWHandler and reports
 * nothing.
 */
using System;
using Newtonsoft.Json.Linq;

namespace EvtaRio.Library
{
	public class VersionComparisonUtility
	{
		private const string MIN_VERSION_KEY = "MinVersion";

		public static void CompareVersion(string pUrl, Action<bool> pIsBelowMinimumVersionCallback)
		{
			MonoBehaviorSingleton<WWWHandler>.Instance.Connect(pUrl, pFileInfo =>
			{
				string minVersion = (string)JObject.Parse(pFileInfo.Text)[MIN_VERSION_KEY];
				pIsBelowMinimumVersionCallback(VersionUtility.IsBelowVersion(minVersion));
			}, null);
		}
	}
}
