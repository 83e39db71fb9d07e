// Stand-in for the game's server (its address is MASTER_SERVER_URI in NetworkFactory, and the version
// file LogInUI checks): an HTTP listener on 127.0.0.1 that keeps cloud saves in memory per player id.
// POST api/playerData/backup and GET api/playerData/restore read HTTPHandler's envelope
// {"Message": "..."} (the request JSON encoded by the project's DES cryptographer) and answer
// BoolResponseDTO and RestorePlayerDataResponseDTO (JsonData empty for an unknown id);
// GET hit-monsters/versions.json answers {"MinVersion": ...}. The game reaches it through
// GAME_SERVER_URL. Settings: port = first argument or GAME_SERVER_PORT (default 5080), minimum
// version = GAME_MIN_VERSION (default "1.0.0").
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using Client.Models.DataTransferObject;
using EvtaRio.Library.Cryptography;
using EvtaRio.Library.DataTransmission;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	public class Server : IDisposable
	{
		private const string BACKUP_PATH = "/api/playerData/backup";
		private const string RESTORE_PATH = "/api/playerData/restore";
		private const string VERSION_PATH = "/hit-monsters/versions.json";

		private readonly HttpListener listener = new HttpListener();
		private readonly ConcurrentDictionary<string, string> backups = new ConcurrentDictionary<string, string>();
		private readonly Des cryptographer = new Des();
		private readonly string minVersion;

		public string Url { get; private set; }

		public Server(int pPort, string pMinVersion)
		{
			minVersion = pMinVersion;
			Url = string.Format("http://127.0.0.1:{0}/", pPort);
			listener.Prefixes.Add(Url);
		}

		public void Start()
		{
			listener.Start();
			new Thread(Listen) { IsBackground = true }.Start();
		}

		public void Dispose()
		{
			listener.Close();
		}

		private void Listen()
		{
			while (listener.IsListening)
			{
				HttpListenerContext context;
				try
				{
					context = listener.GetContext();
				}
				catch (Exception)
				{
					return;
				}
				ThreadPool.QueueUserWorkItem(_ =>
				{
					// A reply still being written when the server stops has nobody to go to.
					try { Answer(context); }
					catch (ObjectDisposedException) { }
					catch (HttpListenerException) { }
				});
			}
		}

		private void Answer(HttpListenerContext pContext)
		{
			HttpListenerRequest request = pContext.Request;
			object reply = null;
			try
			{
				string path = request.Url.AbsolutePath;
				if (path == BACKUP_PATH && request.HttpMethod == "POST")
				{
					string body = new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd();
					JObject data = ReadEnvelope(body);
					backups[(string)data["PlayerId"]] = (string)data["JsonData"];
					reply = new BoolResponseDTO(true);
				}
				else if (path == RESTORE_PATH && request.HttpMethod == "GET")
				{
					// The envelope is the query value "request", decoded as a web server decodes a query.
					string envelope = request.QueryString["request"];
					string json;
					backups.TryGetValue((string)ReadEnvelope(envelope)["PlayerId"], out json);
					reply = new RestorePlayerDataResponseDTO(json ?? string.Empty);
				}
				else if (path == VERSION_PATH && request.HttpMethod == "GET")
				{
					reply = new JObject { { "MinVersion", minVersion } };
				}
				Send(pContext.Response, reply == null ? 404 : 200, reply == null ? "" : JsonConvert.SerializeObject(reply));
				Console.WriteLine("{0} {1} -> {2}", request.HttpMethod, path, reply == null ? "404" : "200");
			}
			catch (Exception e)
			{
				Send(pContext.Response, 400, "");
				Console.WriteLine("{0} {1} -> 400 {2}", request.HttpMethod, request.Url.AbsolutePath, e.Message);
			}
		}

		// The request JSON inside HTTPHandler's PlainTextRequestDTO.
		private JObject ReadEnvelope(string pEnvelope)
		{
			string message = (string)JObject.Parse(pEnvelope)["Message"];
			return JObject.Parse(cryptographer.Decode(message));
		}

		private static void Send(HttpListenerResponse pResponse, int pStatus, string pText)
		{
			byte[] bytes = Encoding.UTF8.GetBytes(pText);
			pResponse.StatusCode = pStatus;
			pResponse.ContentType = "application/json";
			pResponse.OutputStream.Write(bytes, 0, bytes.Length);
			pResponse.Close();
		}

		public static void Main(string[] args)
		{
			string port = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("GAME_SERVER_PORT");
			string minVersion = Environment.GetEnvironmentVariable("GAME_MIN_VERSION");
			minVersion = string.IsNullOrEmpty(minVersion) ? "1.0.0" : minVersion;
			using (var server = new Server(string.IsNullOrEmpty(port) ? 5080 : int.Parse(port), minVersion))
			{
				server.Start();
				Console.WriteLine("Game server stand-in listening on {0} (minimum version {1}); Ctrl+C stops it.", server.Url, minVersion);
				Thread.Sleep(Timeout.Infinite);
			}
		}
	}
}
