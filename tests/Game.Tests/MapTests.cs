// The world map as the Host's Map scene holds it: MapHUD with its menus, and MapMenu's stages.
using Client.Models;
using Client.UI;
using EvtaRio.Library;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	public class MapTests : GameTest
	{
		private static Client.Models.SavedDataStructure.PlayerData Player { get { return Singleton<RuntimeDataHolder>.Instance.PlayerData; } }

		private void OpenMap(System.Action pAfterBoot = null)
		{
			BootTo("LogIn");
			Engine.Step(3);
			pAfterBoot?.Invoke();
			SceneManager.LoadScene("Map");
			Engine.Step(3);
		}

		private static Transform Find(string pPath) { return UIManager.GetUI("MapHUD").transform.Find(pPath); }

		private static Transform Stage(string pID) { return Find("MapRoot/MapMenu(Clone)/Container/MapStageItem(Clone)_" + pID); }

		private static string Sound() { return AudioController.Instance.GetComponents<AudioSource>()[1].clip?.name; }

		[Fact]
		public void MapHUD_OpensEachMenuClosingTheOthers()
		{
			OpenMap();
			Transform menus = Find("CenterMenuRoot");
			string[] buttons = { "ButtomRight/Weapon", "ButtomLeft/Book", "Top/Setting", "ButtomRight/Shop" };
			string[] opened = { "WeaponMenu(Clone)", "BookMenu(Clone)", "SettingMenu(Clone)", "ShopMenu(Clone)" };
			for (int i = 0; i < buttons.Length; i++)
			{
				Press(Find(buttons[i]));
				Engine.Step(2);
				foreach (string menu in opened) Assert.True(menu == opened[i] == menus.Find(menu).gameObject.activeSelf, menu + i);
			}
			Assert.True(Find("CenterMenuRoot/BookMenu(Clone)/Items/Grid").childCount > 0);
		}

		[Fact]
		public void MapMenu_PlacesStagesAndEntersOnlyOpenOnes()
		{
			OpenMap(() => Player.UpdateStageTime("10001", 600));
			Assert.Equal(2, Find("MapRoot/MapMenu(Clone)/Container").childCount);
			Assert.Equal("Monster_Goblin", Stage("10001").GetComponent<Image>().sprite.name);
			Assert.Equal("Monster_Ogre_Shadow", Stage("10002").GetComponent<Image>().sprite.name);
			Assert.False(Stage("10001").Find("CoinBar").gameObject.activeSelf);
			Assert.True(Stage("10001").Find("Time").gameObject.activeInHierarchy);
			Assert.Matches("^(10:00|09:5[0-9])$", Stage("10001").Find("Time").GetComponent<Text>().text);
			Player.UpdateStageTime("10001", 3 * 3600);
			Engine.Step();
			Assert.Matches("^(03:00:00|02:59:5[0-9])$", Stage("10001").Find("Time").GetComponent<Text>().text);
			Assert.False(Stage("10002").Find("CoinBar").gameObject.activeSelf);

			Press(Stage("10002"));
			Engine.Step(3);
			Assert.Equal(("lock_02", "Map", ""), (Sound(), SceneManager.GetActiveScene().name, Singleton<GameData>.Instance.BattleStageID ?? ""));

			Press(Stage("10001"));
			Engine.Step(5);
			Assert.Equal("10001", Singleton<GameData>.Instance.BattleStageID);
			Assert.Equal("GamePlay", SceneManager.GetActiveScene().name);
			Assert.True(SceneManager.GetSceneByName("Stage01").isLoaded);
		}

		[Fact]
		public void MapMenu_RevealsTheStageAFirstWinUnlocks()
		{
			const string stage = "10001";
			BootTo("LogIn");
			Engine.Step(3);
			GameData game = Singleton<GameData>.Instance;
			game.BattleStageID = game.FirsetWinStageID = stage;
			game.StageWin(stage);
			var log = new System.IO.StringWriter();
			System.Console.SetOut(log);
			SceneManager.LoadScene("Map");
			Engine.Step(3);
			System.Console.SetOut(new System.IO.StreamWriter(System.Console.OpenStandardOutput()) { AutoFlush = true });
			Assert.DoesNotContain("[Exception]", log.ToString());
			Assert.True(game.LockControll);
			Assert.Equal("Monster_Ogre_Shadow", Stage("10002").GetComponent<Image>().sprite.name);
			Assert.False(Stage("10001").Find("CoinBar").gameObject.activeSelf);

			for (int i = 0; i < 150 && !string.IsNullOrEmpty(game.FirsetWinStageID); i++) Engine.Step();
			Assert.Equal("", game.FirsetWinStageID);
			Assert.False(game.LockControll);
			Assert.Equal("Monster_Ogre", Stage("10002").GetComponent<Image>().sprite.name);
		}
	}
}
