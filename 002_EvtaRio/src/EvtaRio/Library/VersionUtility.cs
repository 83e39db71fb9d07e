/*
 * Compares the app version with another version text as System.Version values, so both need two
 * to four numeric parts.
 */
using System;
using UnityEngine;

namespace EvtaRio.Library
{
	public class VersionUtility
	{
		public static bool IsBelowVersion(string pVersion)
		{
			return new Version(Application.version) < new Version(pVersion);
		}
	}
}
