// Stand-in for UnityEngine's WWW: a GET started at construction over the HTTP transport of
// UnityWebRequest (same GAME_SERVER_URL redirection); isDone turns true once the reply is in, and a
// coroutine may also yield on it. Dispose aborts a download still under way.
using System.Collections.Generic;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine.Networking;

namespace UnityEngine
{
	public class WWW : CustomYieldInstruction, System.IDisposable
	{
		private readonly CancellationTokenSource cancel = new CancellationTokenSource();
		private readonly Task<WebResult> task;
		private WebResult result;

		public string url { get; private set; }

		public WWW(string url)
		{
			this.url = url;
			task = WebTransport.Send(url, "GET", null, new Dictionary<string, string>(), 0, cancel);
		}

		public bool isDone
		{
			get
			{
				if (result == null && task.IsCompleted)
				{
					result = task.Result;
				}
				return result != null;
			}
		}

		public override bool keepWaiting
		{
			get { return !isDone; }
		}

		public string error
		{
			get { return isDone ? result.error : null; }
		}

		public byte[] bytes
		{
			get { return isDone && result.data != null ? result.data : new byte[0]; }
		}

		public string text
		{
			get { return Encoding.UTF8.GetString(bytes); }
		}

		public int bytesDownloaded
		{
			get { return bytes.Length; }
		}

		public void Dispose()
		{
			cancel.Cancel();
			cancel.Dispose();
		}
	}
}
