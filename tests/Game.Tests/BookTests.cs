// The monster book opened from MapHUD's Book button and from MapMenu's challenge gate.
using Client.Models;
using Client.UI;
using EvtaRio.Library;
using HitMonster.Game.Monster;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	public class BookTests : GameTest
	{
		private static Transform Find(string pPath) { return UIManager.GetUI("MapHUD").transform.Find(pPath); }

		private static RenderToTextureGroup Preview()
		{
			RenderToTextureGroup preview = Object.FindObjectOfType<RenderToTextureGroup>();
			for (int i = 0; i < 30 && !preview.IsLoadDone; i++) Engine.Step();
			return preview;
		}

		[Fact]
		public void Book_ShowsOwnedAndShadowMonsters_SelectedOneTaunts_AndTheGateChallengesIt()
		{
			BootTo("LogIn");
			Engine.Step(3);
			// Stage 10001 won (its Goblin caught) and the final stage 10002 passed: the gate is open.
			Singleton<GameData>.Instance.StageWin("10001");
			Singleton<RuntimeDataHolder>.Instance.PlayerData.UpdateStageTime("10002", 600);
			SceneManager.LoadScene("Map");
			Engine.Step(3);

			Press(Find("ButtomLeft/Book"));
			Engine.Step(2);
			Transform book = Find("CenterMenuRoot/BookMenu(Clone)");
			Transform grid = book.Find("Items/Grid");
			Assert.Equal(3, grid.childCount);
			Assert.Equal(("Monster_Goblin", "Monster_Ogre_Shadow"), (grid.GetChild(0).GetComponent<Image>().sprite.name, grid.GetChild(1).GetComponent<Image>().sprite.name));
			Assert.Null(grid.GetChild(2).GetComponent<MonsterItem>());
			Assert.Equal((true, false), (grid.GetChild(0).Find("ItemSelect").GetComponent<Image>().enabled, grid.GetChild(1).Find("ItemSelect").GetComponent<Image>().enabled));
			Assert.Equal(("Goblin", Text(30101), false), (Label(book.Find("Name")), Label(book.Find("Info")), book.Find("ChallengeMonsterRoot").gameObject.activeSelf));
			Assert.Equal("Goblin(Clone)", Preview().Model.GetComponentInChildren<MonsterController>(true).name);

			// The owned monster taunts after Monster_Talk_CD (5 s) for Monster_Talk_TIme (2 s).
			Transform talk = book.Find("Talk");
			Engine.Step(140);
			Assert.False(talk.gameObject.activeSelf);
			Engine.Step(20);
			Assert.True(talk.gameObject.activeSelf);
			Assert.Contains(Label(talk.Find("Text")), new[] { Text(31001), Text(31002) });
			Engine.Step(70);
			Assert.False(talk.gameObject.activeSelf);

			// The Ogre is not caught: no name, a black silhouette, never a taunt. Picked while the Goblin
			// loads again, its load replaces the Goblin's.
			Press(grid.GetChild(0));
			Press(grid.GetChild(1));
			Assert.Equal((false, true), (grid.GetChild(0).Find("ItemSelect").GetComponent<Image>().enabled, grid.GetChild(1).Find("ItemSelect").GetComponent<Image>().enabled));
			Assert.Equal((Text(10000), Text(10001)), (Label(book.Find("Name")), Label(book.Find("Info"))));
			RenderToTextureGroup preview = Preview();
			Assert.Equal("Ogre(Clone)", preview.Model.GetComponentInChildren<MonsterController>(true).name);
			Assert.Equal(Color.black, preview.Model.GetComponentInChildren<Renderer>().material.color);
			Engine.Step(200);
			Assert.False(talk.gameObject.activeSelf);
			Assert.Single(Object.FindObjectsOfType<Transform>(), t => t.name == "Monster(Clone)");

			// From the gate the book opens on the Goblin with its Challenge, which enters stage 20001.
			Press(Find("MapRoot/MapMenu(Clone)/ChallengeGate"));
			Engine.Step(2);
			Assert.True(book.gameObject.activeSelf);
			Assert.Equal((false, true), (book.Find("MonsterRoot").gameObject.activeSelf, book.Find("ChallengeMonsterRoot/Challenge").gameObject.activeInHierarchy));
			Assert.Equal(Text(41400), Label(book.Find("ChallengeMonsterRoot/Challenge/Text")));
			Press(grid.GetChild(1));
			Assert.False(book.Find("ChallengeMonsterRoot/Challenge").gameObject.activeSelf);
			Press(grid.GetChild(0));
			Press(book.Find("ChallengeMonsterRoot/Challenge"));
			Engine.Step(5);
			Assert.Equal("20001", Singleton<GameData>.Instance.BattleStageID);
			Assert.Equal("GamePlay", SceneManager.GetActiveScene().name);
			Assert.True(SceneManager.GetSceneByName("Stage01").isLoaded);
		}
	}
}
