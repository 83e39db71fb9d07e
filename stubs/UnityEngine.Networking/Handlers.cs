// Stand-in for UnityEngine.Networking's UploadHandler/UploadHandlerRaw (the request body) and
// DownloadHandler/DownloadHandlerBuffer (the reply body, as bytes and as UTF-8 text).
using System.Text;

namespace UnityEngine.Networking
{
	public class UploadHandler
	{
		public byte[] data { get; protected set; }
	}

	public class UploadHandlerRaw : UploadHandler
	{
		public UploadHandlerRaw(byte[] data)
		{
			this.data = data;
		}
	}

	public class DownloadHandler
	{
		public byte[] data { get; internal set; }

		public string text
		{
			get { return data == null ? null : Encoding.UTF8.GetString(data); }
		}
	}

	public class DownloadHandlerBuffer : DownloadHandler
	{
	}
}
