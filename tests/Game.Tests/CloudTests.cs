// Cloud save through the real classes: against the server stand-in (started in-process on a free
// port, GAME_SERVER_URL pointing at it), through the Mock transmitter, and Facebook connect from the
// log-in screen.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using Client.Models;
using Client.Models.SavedDataStructure;
using Client.Network;
using Client.UI;
using EvtaRio.Library;
using EvtaRio.Library.DataTransmission;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public abstract class ServerTest : GameTest
	{
		private readonly StringWriter log = new StringWriter();
		private readonly TextWriter console = Console.Out;
		private readonly TextWriter syncLog;
		private readonly GameServer.Server server;

		protected ServerTest(string pMinVersion = "1.0.0")
		{
			var probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			server = new GameServer.Server(port, pMinVersion);
			server.Start();
			Environment.SetEnvironmentVariable("GAME_SERVER_URL", server.Url);
			syncLog = TextWriter.Synchronized(log);
			Console.SetOut(syncLog);
		}

		// How many times the console (game and server) has printed this text.
		protected int Logged(string pText)
		{
			lock (syncLog) return Regex.Matches(log.ToString(), Regex.Escape(pText)).Count;
		}

		// Runs frames, giving real HTTP replies time to arrive, until the condition holds.
		protected void Until(Func<bool> pDone, int pFrames = 1000)
		{
			for (int i = 0; i < pFrames && !pDone(); i++) { Engine.Step(); Thread.Sleep(5); }
			Assert.True(pDone());
		}

		public override void Dispose()
		{
			Console.SetOut(console);
			Environment.SetEnvironmentVariable("GAME_SERVER_URL", null);
			server.Dispose();
			base.Dispose();
		}
	}

	public class CloudTests : ServerTest
	{
		private PlayerData restored;

		private void Backup(PlayerData pPlayer)
		{
			int count = Logged("Backup Result: True");
			CloudDataHelper.Backup(pPlayer);
			Until(() => Logged("Backup Result: True") > count);
		}

		private void Restore(string pId)
		{
			bool answered = false;
			CloudDataHelper.Restore(pId, pPlayer => { restored = pPlayer; answered = true; });
			Until(() => answered);
		}

		[Fact]
		public void Http_BackupIsStoredAndRestoredAsPlayerData_UnknownIdGivesNothing()
		{
			BootTo("LogIn");
			NetworkFactory.Manufacture(TransmissionMode.REMOTE_SERVER);
			PlayerData player = RuntimeDataHolder.Instance.PlayerData;
			// The restore request for this id encodes with a '+', which the query must carry escaped.
			player.SetID("cloud-2");
			player.AddWeapon("10102", 1);

			Backup(player);
			Restore("cloud-2");
			Assert.Equal("cloud-2", restored.ID);
			Assert.True(restored.HasWeapon("10102"));

			Restore("nobody");
			Assert.Null(restored);
		}

		[Fact]
		public void Http_TimeoutWithoutResendCallsTheTimeoutCallback()
		{
			// A listener that takes the connection and never answers.
			var silent = new TcpListener(IPAddress.Loopback, 0);
			silent.Start();
			try
			{
				Environment.SetEnvironmentVariable("GAME_SERVER_URL", "http://" + silent.LocalEndpoint + "/");
				BootTo("LogIn");
				NetworkFactory.Manufacture(TransmissionMode.Http);
				bool timedOut = false;
				((HTTPHandler)TransmissionHandler.Instance.Transmitter).RequestTimeoutCallback = () => timedOut = true;
				CloudDataHelper.Restore("cloud-2", pPlayer => { });
				Until(() => timedOut, 3000);
			}
			finally
			{
				silent.Stop();
			}
		}

		[Fact]
		public void Mock_BackupAndRestoreAnswerFromTheServiceMockers()
		{
			BootTo("LogIn");
			NetworkFactory.Manufacture(TransmissionMode.Mock);
			PlayerData player = RuntimeDataHolder.Instance.PlayerData;
			player.SetID("mock-1");

			Backup(player);
			Restore("mock-1");
			Assert.NotNull(restored);
			Assert.NotNull(TransmissionHandler.Instance.GetComponent<RestorePlayerDataMocker>());
		}

		[Fact]
		public void FacebookConnect_WithoutIdTakesOrAdoptsTheCloudSave_WithIdCopiesTheIdReport()
		{
			Environment.SetEnvironmentVariable("FACEBOOK_USER_ID", "fb-7");
			try
			{
				BootTo("LogIn");
				PlayerData local = RuntimeDataHolder.Instance.PlayerData;
				var logIn = UnityEngine.Object.FindObjectOfType<LogInUI>();

				// The boot's OffLine mode has no transmitter: the sign-in reports failure.
				logIn.OnFBConnectClick();
				var dialog = (ConfirmUI)UIManager.GetUI("ConfirmUI");
				Assert.Equal(LocalizationManager.Instance.GetLocalizedString(40006), dialog.contentText.text);
				Assert.True(string.IsNullOrEmpty(local.ID));

				// No cloud save yet: the player takes the id and backs up.
				NetworkFactory.Manufacture(TransmissionMode.Http);
				logIn.OnFBConnectClick();
				Assert.Equal(LocalizationManager.Instance.GetLocalizedString(40005), dialog.contentText.text);
				Until(() => Logged("Backup Result: True") > 0);
				Assert.Equal("fb-7", local.ID);

				// Local data without an id, a cloud save under the id: the cloud save is adopted.
				local.SetID(null);
				logIn.OnFBConnectClick();
				Until(() => RuntimeDataHolder.Instance.PlayerData != local);
				Assert.Equal("fb-7", RuntimeDataHolder.Instance.PlayerData.ID);

				// With an id: the recovery dialog; its confirm button copies the id report.
				logIn.OnFBConnectClick();
				Assert.Equal("Your ID: fb-7", dialog.contentText.text);
				dialog.OnConfirmButton();
				Assert.StartsWith("Player ID: fb-7\nDevice ID: ", UniClipboard.GetText());
			}
			finally
			{
				Environment.SetEnvironmentVariable("FACEBOOK_USER_ID", null);
			}
		}
	}
}
