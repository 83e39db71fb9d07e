/*
 * Holds one localized text string in a settable property.
 */
using UnityEngine;
using EvtaRio.Library;

public class LocalizationItem
{
	public LocalizationItem () {}

	public string Text { get; set;}
}
