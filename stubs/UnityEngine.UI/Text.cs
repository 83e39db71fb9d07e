// Stand-in for UnityEngine.UI's Text: keeps its string, font size and Best Fit flag. There are no
// font metrics: preferredWidth takes every character as half the font size wide.
namespace UnityEngine.UI
{
	public class Text : Graphic
	{
		public string text = string.Empty;
		public int fontSize = 14;
		public bool resizeTextForBestFit;

		public float preferredWidth
		{
			get { return (text ?? string.Empty).Length * fontSize * 0.5f; }
		}
	}
}
