// Stand-in for the UniClipboard plugin (system clipboard): holds the text set, in memory.
public static class UniClipboard
{
	private static string text = "";

	public static void SetText(string pText)
	{
		text = pText;
	}

	public static string GetText()
	{
		return text;
	}
}
