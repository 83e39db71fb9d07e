// Stand-in for UnityEngine's SystemInfo: describes the machine the game runs on (the operating
// system as .NET reports it; the device model is the machine's name, as on a desktop player).
using System;
using System.Runtime.InteropServices;

namespace UnityEngine
{
	public static class SystemInfo
	{
		public static string deviceModel { get { return Environment.MachineName; } }
		public static string operatingSystem { get { return RuntimeInformation.OSDescription; } }
	}
}
