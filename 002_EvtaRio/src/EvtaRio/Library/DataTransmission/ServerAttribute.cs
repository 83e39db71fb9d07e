/*
 * Class-only attribute that stores the ServerType given at construction in its read-only Type
 * property.
 */
using System;

namespace EvtaRio.Library.DataTransmission
{
	[AttributeUsage(AttributeTargets.Class)]
	public class ServerAttribute : Attribute
	{
		public ServerAttribute(ServerType pType)
		{
			Type = pType;
		}

		public ServerType Type { get; private set; }
	}
}
