// Stand-in for UnityEngine.Networking's UnityWebRequest: real HTTP (see WebTransport for the
// GAME_SERVER_URL redirection). SendWebRequest starts the request in the background; the results
// appear when isDone is first seen true (coroutines poll it once per frame). A request that runs
// past `timeout` seconds ends with error "Request timeout".
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
	public class UnityWebRequest : IDisposable
	{
		private readonly Dictionary<string, string> headers = new Dictionary<string, string>();
		private readonly CancellationTokenSource cancel = new CancellationTokenSource();
		private Task<WebResult> task;
		private WebResult result;

		public string url { get; set; }
		public string method { get; set; }
		public int timeout { get; set; }
		public UploadHandler uploadHandler { get; set; }
		public DownloadHandler downloadHandler { get; set; }

		public UnityWebRequest(string url, string method)
		{
			this.url = url;
			this.method = method;
		}

		public static UnityWebRequest Get(string uri)
		{
			return new UnityWebRequest(uri, "GET") { downloadHandler = new DownloadHandlerBuffer() };
		}

		public void SetRequestHeader(string name, string value)
		{
			headers[name] = value;
		}

		public UnityWebRequestAsyncOperation SendWebRequest()
		{
			task = WebTransport.Send(url, method, uploadHandler == null ? null : uploadHandler.data, headers, timeout, cancel);
			return new UnityWebRequestAsyncOperation(this);
		}

		public bool isDone
		{
			get
			{
				if (result == null && task != null && task.IsCompleted)
				{
					result = task.Result;
					if (downloadHandler != null)
					{
						downloadHandler.data = result.data;
					}
				}
				return result != null;
			}
		}

		public string error
		{
			get { return isDone ? result.error : null; }
		}

		public bool isNetworkError
		{
			get { return isDone && result.isNetworkError; }
		}

		public long responseCode
		{
			get { return isDone ? result.responseCode : 0; }
		}

		public void Dispose()
		{
			cancel.Cancel();
			cancel.Dispose();
		}
	}

	// What SendWebRequest returns: done when its request is; a coroutine may yield on it.
	public class UnityWebRequestAsyncOperation : AsyncOperation
	{
		private readonly UnityWebRequest request;

		internal UnityWebRequestAsyncOperation(UnityWebRequest pRequest)
		{
			request = pRequest;
		}

		public override bool isDone
		{
			get { return request.isDone; }
		}
	}
}
