/*
 * Reports the language that Unity detects for the device's operating system.
 */
using UnityEngine;

namespace EvtaRio.Library
{
	public class DeviceLanguage
	{
		public DeviceLanguage()
		{
		}

		public static SystemLanguage GetLanguage()
		{
			return Application.systemLanguage;
		}
	}
}
