// The game's IMGUI test panels and developer buttons, each on a GameObject as a scene holds it, its
// buttons clicked by label; checked by what the panel draws (GUILayout labels) or logs.
using System;
using System.IO;
using Client.UI;
using EvtaRio.Library;
using HitMonster.Feature;
using HitMonster.Game.Monster;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// Each test loads one panel's scene, waits for its component, clicks its IMGUI buttons by
	/// label and checks the labels drawn on the last frame. Some tests also check the console text
	/// captured in log, a file on disk, the clipboard, scene lists or objects the panel changed.
	/// The constructor sends Console.Out into log, and Dispose puts the earlier writer back, so a
	/// test's log holds only its own output. Loaded lists the open scenes for the scene-switching
	/// and stage-start tests.
	/// </summary>
	public class PanelTests : GameTest
	{
		/// <summary>
		/// Each test instance gets a new writer, and assertions read all of its text, so EndsWith
		/// and Contains match against everything printed since construction.
		/// </summary>
		private readonly StringWriter log = new StringWriter();
		/// <summary>
		/// Captured in the field initializer, before the constructor body redirects output, so this
		/// is the writer that was in place before the test.
		/// </summary>
		private readonly TextWriter console = Console.Out;

		public PanelTests() { Console.SetOut(log); }

		public override void Dispose()
		{
			// Restored before base cleanup, so anything the base class prints goes to the real
			// console and not into a writer no test reads.
			Console.SetOut(console);
			base.Dispose();
		}

		// Loads the panel's scene as the Host registers it and runs frames until the panel is there.
		private static T Panel<T>() where T : MonoBehaviour
		{
			// The scene must be registered under the component's class name, because that name is
			// the only thing passed to the load.
			SceneManager.LoadScene(typeof(T).Name);
			// Gives up after 300 frames; if the panel never appears, the final lookup returns
			// null.
			for (int i = 0; i < 300 && UnityEngine.Object.FindObjectOfType<T>() == null; i++) Engine.Step();
			// Two more frames let the panel draw before any click, so the first click has labels
			// and buttons to act on.
			Engine.Step(2);
			return UnityEngine.Object.FindObjectOfType<T>();
		}

		// Clicks each button in turn (one frame each) and returns what the last pass drew.
		private static string Click(params string[] pLabels)
		{
			// Each label is clicked and then one frame runs, so a later click sees the effects of
			// the earlier one.
			foreach (string label in pLabels)
			{
				Engine.ClickGUIButton(label);
				Engine.Step();
			}
			// Labels are joined with "\n". Drawn text that already holds "\r\n" keeps its "\r",
			// which is why some callers strip it. With no labels the call runs no frame and only
			// reads what is drawn.
			return string.Join("\n", GUILayout.labels);
		}

		[Fact]
		public void TestSavedData_SavesTwiceThenLoadsTheLastSave()
		{
			Panel<TestSavedData>();
			Assert.Equal("Result: Save & Backup Done!", Click("Save", "Save 2"));
			// Tester2 and 200 are the values saved by "Save 2", so the later save replaced the
			// first one.
			Assert.Equal("Result: \nName: Tester2\nLevel: 200", Click("Load"));
			Click("Delete Keys");
			// Nothing follows "keys: " but the newline, so no keys are left after the delete.
			Assert.EndsWith("SavedData [Test/Test] keys: " + Environment.NewLine, log.ToString());
		}

		[Fact]
		public void TestSavedDataManager_CreatesDefaultThenLoadsTheSave()
		{
			Panel<TestSavedDataManager>();
			// With nothing saved yet, Load creates a default record with an empty name and level
			// 0.
			Assert.Equal("Create Default Data.\nLoad Done! Data: \nName: \nLevel: 0\n", Click("Load").Replace("\r", ""));
			// Only the tail is checked: after Save then Load, the text must end with the save
			// result followed by the Tester/100 record.
			Assert.EndsWith("Save Done!\nLoad Done! Data: \nName: Tester\nLevel: 100\n", Click("Save", "Load").Replace("\r", ""));
		}

		[Fact]
		public void TestAsyncFileIO_RoundTripsTheRecord()
		{
			Panel<TestAsyncFileIO>();
			Assert.Equal("Result: Save Done!", Click("Save"));
			// The saved file is compact JSON at DataPath/Test/Test.json.
			Assert.Equal("{\"Name\":\"Tester\",\"Level\":100}", File.ReadAllText(Path.Combine(DataPath, "Test", "Test.json")));
			Assert.Equal("Result: \nName: Tester\nLevel: 100", Click("Load"));
		}

		[Fact]
		public void TestWeaponItems_ListsTheDefaultPlayersWeapons()
		{
			Panel<TestWeaponItems>();
			string shown = Click("Get Weapon Items");
			Assert.StartsWith("= Weapon (10101) =\nMain\n{", shown);
			Assert.Contains("Sub\n{", shown);
		}

		[Fact]
		public void TestVersion_ComparesTheAppVersionWithTheMinimum()
		{
			Panel<TestVersion>();
			// 1.0.0 compares as Earlier than the minimum 1.1, so the below-minimum check is True.
			Assert.Equal("Application version: 1.0.0\nMin version: 1.1\nCompare result:Earlier\nIs below min version? True", Click());
		}

		[Fact]
		public void TestClipboard_CopiesTheTemplate()
		{
			Panel<TestClipboard>();
			Assert.Equal("Copy Done!", Click("Copy to clipboard"));
			Assert.Equal("1.Your ID: \n2.Device ID: ", UniClipboard.GetText());
		}

		[Fact]
		public void TestFacebook_LogsInTheLocalUser()
		{
			Panel<TestFacebook>();
			Assert.Contains("FB ID: local-user", Click("FB Login"));
		}

		[Fact]
		public void TestAdmob_ShowsAdsOnceInitialized()
		{
			Panel<TestAdmob>();
			Click("Show Interstitial Ad");
			// The first rewarded request after the interstitial succeeds, so it shows a reward
			// amount and no not-ready text.
			string shown = Click("Show Rewarded Video Ad");
			Assert.Contains("Add Reward Amount: 1", shown);
			Assert.DoesNotContain("not ready", shown);
			// A second request right away finds no ad ready, and the panel starts its first retry.
			Assert.Contains("Rewarded Video Ad is not ready!\nRetry Request Rewarded Video. Current retry count: 1", Click("Show Rewarded Video Ad").Replace("\r", ""));
			// These log lines come from the panel itself, and no button in this test asks for a
			// banner.
			Assert.Contains("banner shown at Bottom", log.ToString());
			Assert.Contains("interstitial shown", log.ToString());
		}

		[Fact]
		public void TestAdvertisements_RewardedVideoAddsTheReward()
		{
			Panel<TestAdvertisements>();
			Assert.Equal("Add Advertisement Reward\n", Click("Show Rewarded Video Ad").Replace("\r", ""));
			// The reward raises diamonds from 20 to 25, five per rewarded video.
			Assert.Contains("Before add advertisement reward -> diamond: 20", log.ToString());
			Assert.Contains("After add advertisement reward -> diamond: 25", log.ToString());
			Assert.Contains("Rewarded video closed.", log.ToString());
		}

		[Fact]
		public void TestCMPlaySDK_SendsEachReport()
		{
			Panel<TestCMPlaySDK>();
			// Reports lives on a shared instance that may already hold entries, so the test checks
			// the growth and not the total.
			int before = CMPlaySDKUtils.Instance.Reports.Count;
			string shown = Click("Send Transaction Success Report", "Send Transaction Fail Report", "Send Buy Report", "Send Open Store Report", "Send Interaction Report");
			Assert.Equal(before + 5, CMPlaySDKUtils.Instance.Reports.Count);
			// Splitting on the report prefix gives one more piece than there are matches, so 5
			// means the last drawn pass still shows all five reports.
			Assert.Equal(5, shown.Split("Send Report: user_id=local-device&type=Andriod").Length - 1);
			Assert.Contains("order_id=TestOrder", shown);
		}
	
		[Fact]
		public void TestBackgroundFollowCamera_SlidesAgainstTheCameraYaw()
		{
			Transform background = Panel<TestBackgroundFollowCamera>().transform;
			// The background starts at x 18. After the camera yaw is set to 200 degrees and one
			// frame runs, it is at -2, so it moved 20 units the other way.
			Assert.Equal(18f, background.position.x, 3);
			Camera.main.transform.rotation = Quaternion.Euler(0f, 200f, 0f);
			Engine.Step();
			Assert.Equal(-2f, background.position.x, 3);
		}

		[Fact]
		public void DevButtons_StartsWithThePanelHidden()
		{
			GameObject holder = new GameObject("DevButtons");
			// The holder is inactive while the component is added, so Unity does not call its
			// Awake or OnEnable until DevButtonsRoot has been assigned.
			holder.SetActive(false);
			GameObject root = new GameObject("DevButtonsRoot");
			root.transform.SetParent(holder.transform);
			holder.AddComponent<DevButtons>().DevButtonsRoot = root;
			holder.SetActive(true);
			Assert.False(root.activeSelf);
		}

		[Fact]
		public void TestLoadScene_CyclesBuildScenesTwoAndThreeAndResetsToOne()
		{
			Transform panel = Panel<TestLoadScene>().transform;
			// The panel's scene loads the map scene beside itself. ChangeScene swaps that second
			// scene between map and game play, and Reset replaces everything with the log-in
			// scene.
			Assert.Equal(new[] { nameof(TestLoadScene), Host.Scenes.MAP }, Loaded());
			Press(panel.Find("ChangeScene"));
			// Two frames let the scene swap finish before the list is read.
			Engine.Step(2);
			Assert.Equal(new[] { nameof(TestLoadScene), Host.Scenes.GAME_PLAY }, Loaded());
			Press(panel.Find("ChangeScene"));
			Engine.Step(2);
			Assert.Equal(new[] { nameof(TestLoadScene), Host.Scenes.MAP }, Loaded());
			Press(panel.Find("Reset"));
			Engine.Step(2);
			Assert.Equal(new[] { Host.Scenes.LOG_IN }, Loaded());
		}

		private static string[] Loaded()
		{
			var names = new System.Collections.Generic.List<string>();
			// GetSceneAt throws once the index passes the last loaded scene, and that exception
			// ends the loop with the names in load order.
			for (int i = 0; ; i++)
			{
				try { names.Add(SceneManager.GetSceneAt(i).name); }
				catch (ArgumentOutOfRangeException) { return names.ToArray(); }
			}
		}

		[Fact]
		public void TestMenu_StartsTheStage()
		{
			// The stage button is named by its stage id. The 30 frames let the game-play and stage
			// scenes finish loading.
			Press(Panel<testMenu>().transform.Find("10002"));
			Engine.Step(30);
			Assert.Equal("10002", Singleton<GamePlayData>.Instance.MonsterID);
			Assert.Equal("10002", Singleton<GameData>.Instance.BattleStageID);
			Assert.Equal(new[] { Host.Scenes.GAME_PLAY, "Stage02" }, Loaded());
		}

		[Fact]
		public void TestChangeMonster_KeepsOneMonsterActive()
		{
			TestChangeMonster panel = Panel<TestChangeMonster>();
			MonsterController first = panel.monsterList[0], second = panel.monsterList[1];
			Assert.Equal(("10001", "10002"), (first.monsterData.ID, second.monsterData.ID));
			// The player's current target is a private field, so it is read through reflection.
			var target = typeof(PlayerController).GetField("monsterController", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
			// Three passes (first, second, first) check that each Change press swaps the active
			// monster and that a second press swaps it back.
			foreach (MonsterController shown in new[] { first, second, first })
			{
				MonsterController hidden = shown == first ? second : first;
				Assert.True(shown.gameObject.activeSelf && shown.Agent.enabled);
				Assert.False(hidden.gameObject.activeSelf || hidden.Agent.enabled);
				// The player must target whichever monster is active.
				Assert.Same(shown, target.GetValue(panel.playerController));
				Press(panel.transform.Find("Change"));
				Engine.Step();
			}
		}
	}

	// TestDataTransmission against the cloud server stand-in (ServerTest starts it).
	public class DataTransmissionPanelTests : ServerTest
	{
		/// <summary>
		/// The server answers asynchronously, so the helper waits until the expected message has
		/// been logged more times than before the click, instead of waiting a fixed number of
		/// frames.
		/// </summary>
		private void Click(string pLabel, string pLogged)
		{
			int count = Logged(pLogged);
			Engine.ClickGUIButton(pLabel);
			Until(() => Logged(pLogged) > count);
		}

		[Fact]
		public void TestDataTransmission_BacksUpThenRestoresTheTestPlayer()
		{
			SceneManager.LoadScene(nameof(TestDataTransmission));
			Engine.Step(2);
			// A restore before any backup finds nothing. After the backup, the restore brings back
			// a level-1 player.
			Click("Restore", "Player data not found!");
			Click("Backup", "Backup Result: True");
			Click("Restore", "Player Level: 1");
		}
	}
}
