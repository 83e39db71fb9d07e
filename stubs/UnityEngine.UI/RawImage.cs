// Stand-in for UnityEngine.UI's RawImage: a graphic that shows a texture (only referenced here).
namespace UnityEngine.UI
{
	public class RawImage : Graphic
	{
	}
}
