/*
 * Fills a countdown template from a TimeSpan. The tokens [d], [h], [m] and [s] become two-digit
 * parts of the span, and [ts] becomes the total seconds.
 */
using System;
using UnityEngine;

namespace EvtaRio.Library
{
	public static class TimeSpanExtension
	{
		private const string DIGITAL_FORMAT = "D2";
		public static string ToCustomString(this TimeSpan span, string pFormattedText)
		{
			// For example, 1 day 2 h 3 min 4 s with "[d]:[h]:[m]:[s]" gives "01:02:03:04". D2 is
			// only a minimum width, so 123 days prints as 123.
			pFormattedText = pFormattedText.Replace("[d]", span.Days.ToString(DIGITAL_FORMAT));
			pFormattedText = pFormattedText.Replace("[h]", span.Hours.ToString(DIGITAL_FORMAT));
			pFormattedText = pFormattedText.Replace("[m]", span.Minutes.ToString(DIGITAL_FORMAT));
			pFormattedText = pFormattedText.Replace("[s]", span.Seconds.ToString(DIGITAL_FORMAT));
			pFormattedText = pFormattedText.Replace("[ts]", span.TotalSeconds.ToString());
			return pFormattedText;
		}
	}
}
