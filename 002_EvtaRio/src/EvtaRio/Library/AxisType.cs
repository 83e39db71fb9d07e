/*
 * The input axes that AxisName maps to Input Manager axis names.
 */
namespace EvtaRio.Library
{
	public enum AxisType
	{
		HORIZONTAL,
		VERTICAL,
	}
}
