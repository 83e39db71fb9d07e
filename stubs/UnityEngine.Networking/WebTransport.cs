// Stand-in for the engine's HTTP transport under UnityWebRequest and WWW: real HTTP through
// System.Net.Http. Setting GAME_SERVER_URL (e.g. http://127.0.0.1:5080): a request to any host
// that is not this machine (localhost, 127.0.0.1) goes to that base instead, keeping its path and
// query. Without the setting such a request fails at once with a network error.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
	internal sealed class WebResult
	{
		public long responseCode;
		public byte[] data;
		public string error;
		public bool isNetworkError;
	}

	internal static class WebTransport
	{
		public const string TIMEOUT_ERROR = "Request timeout";
		private static readonly HttpClient client = new HttpClient { Timeout = Timeout.InfiniteTimeSpan };

		// Returns null with the reason in pError when the address may not be reached.
		public static string Redirect(string pUrl, out string pError)
		{
			pError = null;
			Uri uri;
			if (!Uri.TryCreate(pUrl, UriKind.Absolute, out uri) || (uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps))
			{
				pError = "Unsupported protocol";
				return null;
			}
			if (uri.IsLoopback)
			{
				return uri.AbsoluteUri;
			}
			string server = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
			if (string.IsNullOrEmpty(server))
			{
				pError = "Cannot resolve destination host";
				return null;
			}
			return server.TrimEnd('/') + uri.PathAndQuery;
		}

		// Starts the request; a refused address gives an already finished task.
		public static Task<WebResult> Send(string pUrl, string pMethod, byte[] pBody, Dictionary<string, string> pHeaders, int pTimeoutSeconds, CancellationTokenSource pCancel)
		{
			string error;
			string url = Redirect(pUrl, out error);
			if (url == null)
			{
				return Task.FromResult(new WebResult { error = error, isNetworkError = true });
			}
			if (pTimeoutSeconds > 0)
			{
				pCancel.CancelAfter(TimeSpan.FromSeconds(pTimeoutSeconds));
			}
			return Run(url, pMethod, pBody, pHeaders, pCancel.Token);
		}

		private static async Task<WebResult> Run(string pUrl, string pMethod, byte[] pBody, Dictionary<string, string> pHeaders, CancellationToken pToken)
		{
			var message = new HttpRequestMessage(new HttpMethod(pMethod), pUrl);
			if (pBody != null)
			{
				message.Content = new ByteArrayContent(pBody);
			}
			foreach (KeyValuePair<string, string> header in pHeaders)
			{
				if (!message.Headers.TryAddWithoutValidation(header.Key, header.Value) && message.Content != null)
				{
					message.Content.Headers.Remove(header.Key);
					message.Content.Headers.TryAddWithoutValidation(header.Key, header.Value);
				}
			}
			try
			{
				using (HttpResponseMessage response = await client.SendAsync(message, pToken))
				{
					var result = new WebResult { responseCode = (long)response.StatusCode, data = await response.Content.ReadAsByteArrayAsync(pToken) };
					if (result.responseCode >= 400)
					{
						result.error = string.Format("HTTP/1.1 {0} {1}", result.responseCode, response.ReasonPhrase);
					}
					return result;
				}
			}
			catch (OperationCanceledException)
			{
				return new WebResult { error = TIMEOUT_ERROR, isNetworkError = true };
			}
			catch (HttpRequestException e)
			{
				return new WebResult { error = "Cannot connect to destination host: " + e.Message, isNetworkError = true };
			}
		}
	}
}
