// The log-in screen as the Host's LogIn scene holds it: the monster preview, its music, and Play.
using Client.Models;
using Client.Models.GameSettingData;
using Client.UI;
using EvtaRio.Library;
using HitMonster.Game.Monster;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// Boots through the Host's scenes to LogIn, then checks the preview, its music and where Play
	/// leads.
	/// </summary>
	public class LogInTests : GameTest
	{
		private static string PreviewModel()
		{
			// The preview must be loaded and on the RenderToTexture layer; the name comes from a
			// MonsterController among its children, inactive ones included.
			RenderToTextureGroup preview = Object.FindObjectOfType<RenderToTextureGroup>();
			Assert.True(preview.IsLoadDone);
			Assert.Equal("RenderToTexture", LayerMask.LayerToName(preview.Model.layer));
			return preview.Model.GetComponentInChildren<MonsterController>(true).name;
		}

		[Fact]
		public void LogIn_PreviewsARandomMonsterOrTheDefaultOneAndPlaysBgm()
		{
			BootTo("LogIn");
			Engine.Step(20);
			Assert.Contains(PreviewModel(), new[] { "Goblin(Clone)", "Ogre(Clone)" });
			Assert.True(UIManager.GetUI("LogInUI").transform.Find("MonsterShadow").gameObject.activeSelf);
			AudioSource music = AudioController.Instance.GetComponents<AudioSource>()[0];
			Assert.Equal("BGM", music.clip.name);
			Assert.True(music.isPlaying && music.loop);

			// The Ogre's hit data is gone: the screen, opened again on the Ogre, shows the default Goblin.
			GameSettingDataManager.GetDataDictionary<MonsterHitData>().Remove("10002");
			int seed = 0;
			// Finds the first seed whose Random.Range(0, 2) gives 1, then seeds again so the
			// screen's own draw gets that 1; the log shows it then asks for monster 10002.
			do Random.InitState(++seed); while (Random.Range(0, 2) != 1);
			Random.InitState(seed);
			var log = new System.IO.StringWriter();
			// Console output is captured for the load message, then sent back to standard output.
			System.Console.SetOut(log);
			SceneManager.LoadScene("LogIn");
			Engine.Step(20);
			System.Console.SetOut(new System.IO.StreamWriter(System.Console.OpenStandardOutput()) { AutoFlush = true });
			Assert.Contains("Load monster [10002] Fail! Try to load default monster [10001]", log.ToString());
			Assert.Equal("Goblin(Clone)", PreviewModel());
			// Reopening the scene leaves exactly one preview group.
			Assert.Single(Object.FindObjectsOfType<RenderToTextureGroup>());
		}

		[Fact]
		public void Play_EntersStage10001UntilItIsPassedThenTheMap()
		{
			BootTo("LogIn");
			var logIn = (LogInUI)UIManager.GetUI("LogInUI");
			Press(logIn.transform.Find("Play"));
			Engine.Step(5);
			Assert.Equal("10001", Singleton<GameData>.Instance.BattleStageID);
			Assert.Equal("GamePlay", SceneManager.GetActiveScene().name);
			// The first Play enters stage 10001, with GamePlay active and Stage01 loaded beside
			// it.
			Assert.True(SceneManager.GetSceneByName("Stage01").isLoaded);

			// A recorded time for 10001 counts as passing it, so Play then opens the Map.
			Singleton<RuntimeDataHolder>.Instance.PlayerData.UpdateStageTime("10001", 600);
			SceneManager.LoadScene("LogIn");
			Engine.Step(2);
			((LogInUI)UIManager.GetUI("LogInUI")).OnPlayClick();
			Engine.Step(3);
			Assert.Equal("Map", SceneManager.GetActiveScene().name);
		}
	}
}
