/*
 * Binds the comma-separated array converter to int arrays, such as "1,2,3".
 */
using Newtonsoft.Json;
using UnityEngine;

namespace EvtaRio.Library
{
	public class CustomIntArrayConverter : CustomArrayConverter<int>
	{
		public CustomIntArrayConverter()
		{
		}
	}
}
