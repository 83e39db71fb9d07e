/*
 * Binds the comma-separated array converter to string arrays, such as "a,b".
 */
using Newtonsoft.Json;
using UnityEngine;

namespace EvtaRio.Library
{
	public class CustomStringArrayConverter : CustomArrayConverter<string>
	{
		public CustomStringArrayConverter()
		{
		}
	}
}
