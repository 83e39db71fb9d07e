// The battle through the game's own classes in the Host's scenes: entering a stage from the log-in
// screen, attacking the monster, and the end of the fight.
using System.IO;
using System.Linq;
using Client.Event;
using Client.Models;
using Client.Models.DataHelper;
using Client.Models.GameSettingData;
using Client.UI;
using EvtaRio.Library;
using HitMonster.Feature;
using HitMonster.Game.Monster;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
	// Entering a stage and acting on the monster as the player does.
	public abstract class BattleTest : GameTest
	{
		// Boots, presses Play on the log-in screen (stage 10001 while it is not passed) and runs
		// frames until the battle is in its IDLE state with the HUD open.
		protected MonsterController EnterStage(bool pPressPlay = true, int pMaxFrames = 120)
		{
			// Passing false skips the boot and the Play press, for callers that already started
			// the stage themselves, as after a Play press, an Again press or
			// ProcessManager.EnterGamePlay.
			if (pPressPlay)
			{
				BootTo("LogIn");
				Engine.Step(30);
				Object.FindObjectOfType<LogInUI>().OnPlayClick();
			}
			// The null-conditional makes a GameHUD that does not exist yet count as closed, so the
			// loop keeps stepping instead of throwing; it stops when the HUD is active or after
			// pMaxFrames frames (120 by default).
			for (int i = 0; i < pMaxFrames && !(Object.FindObjectOfType<GameHUD>()?.gameObject.activeSelf ?? false); i++) Engine.Step();
			// If the HUD never opened, the method still returns MonsterController.Instance after
			// these two frames, so only the caller's asserts show that entering failed.
			Engine.Step(2);
			return MonsterController.Instance;
		}

		// A tap (press on one frame, release on the next) at a point on the screen.
		protected static void Tap(Vector3 pScreen)
		{
			Engine.SetPointer(pScreen, true);
			// Each step lets the frame's update read the pointer, so the press is seen on one
			// frame and the release on the next; setting both with no step between would show no
			// press.
			Engine.Step();
			Engine.SetPointer(pScreen, false);
			Engine.Step();
		}

		protected static Vector3 OnScreen(GameObject pTarget)
		{
			return Camera.main.WorldToScreenPoint(pTarget.transform.position);
		}

		// The copies of a weapon spawned into the scene (the selected weapon's template is inactive).
		protected static DamageEffect[] Spawned(string pModelName)
		{
			// Unity's Instantiate adds one "(Clone)" per copy, so the filter keeps copies of
			// copies; with "Hand" it matches "Hand(Clone)(Clone)" and any name that starts with
			// it.
			return Object.FindObjectsOfType<DamageEffect>().Where(d => d.gameObject.activeInHierarchy && d.name.StartsWith(pModelName + "(Clone)(Clone)")).ToArray();
		}

		// What the physics engine sends a weapon touching the monster's part.
		protected static void Touch(Component pWeapon, GameObject pPart)
		{
			// SendMessage calls OnCollisionEnter on every script of the weapon's object that has
			// it, with the part's collider and its position, so no physics has to move the weapon
			// there.
			pWeapon.gameObject.SendMessage("OnCollisionEnter", new Collision(pPart.GetComponent<Collider>(), pPart.transform.position, Vector3.zero));
		}

		// Brings the monster down to its last hit and lands it with the hand.
		protected static void KillWithTheHand(MonsterController pMonster)
		{
			// Five is what one hand hit takes (100 to 95 in the test below), so the single hit
			// that follows is the last one.
			pMonster.monsterData.HPData.SetValue(5);
			Engine.Step(10);
			Tap(OnScreen(pMonster.puppetMasterHead));
			// The first spawned hand is the one the tap just made, since the monster is freshly
			// entered.
			Touch(Spawned("Hand")[0], pMonster.puppetMasterHead);
		}
	}

	public class BattleTests : BattleTest
	{
		[Fact]
		public void EnteringAStage_LoadsShowsProgressSpawnsTheMonsterAndOpensTheHUD()
		{
			BootTo("LogIn");
			Engine.Step(30);
			Object.FindObjectOfType<LogInUI>().OnPlayClick();
			Engine.Step(4);
			Assert.Equal("GamePlay", SceneManager.GetActiveScene().name);
			Assert.True(SceneManager.GetSceneByName("Stage01").isLoaded);
			// Kept so that, after the battle opens, the same loading object can be checked as
			// hidden with its text at 100%.
			FullScreenLoadingUI loading = Object.FindObjectOfType<FullScreenLoadingUI>();
			Assert.True(loading.gameObject.activeSelf);

			// Play was already pressed above, so this only runs frames until the HUD opens.
			MonsterController monster = EnterStage(false);
			Assert.False(loading.gameObject.activeSelf);
			Assert.Equal("100%", loading.GetComponentInChildren<Text>(true).text);
			Assert.Equal("Goblin", Singleton<GamePlayData>.Instance.monsterData.ModelName);
			Assert.Equal(100, monster.monsterData.HPData.Value);
			Assert.False(monster.IsDead());
			Assert.True(Object.FindObjectOfType<GameHUD>().gameObject.activeSelf);
		}
	

		[Fact]
		public void ClickingTheMonster_SpawnsTheHandWithItsCooldown_AndAHitHurtsCountsAndThrowsCoins()
		{
			MonsterController monster = EnterStage();
			GameObject head = monster.puppetMasterHead;
			// Read before any hit, so the check after the coins land can expect exactly two more.
			int coins = PlayerDataHelper.GetResourceAmount(RuntimeDataHolder.Instance.PlayerData, ResourceType.COIN);

			Tap(OnScreen(head));
			Assert.Single(Spawned("Hand"));
			// This tap comes right after the first, so the weapon is still cooling down and spawns
			// nothing; three frames later, the next tap makes a second hand.
			Tap(OnScreen(monster.puppetMasterRoot));
			Assert.Single(Spawned("Hand"));
			Engine.Step(3);
			Tap(OnScreen(monster.puppetMasterRoot));
			Assert.Equal(2, Spawned("Hand").Length);

			Touch(Spawned("Hand")[0], head);
			Assert.Equal(95, monster.monsterData.HPData.Value);
			// One frame for the hand that hit to be removed and for the combo and coins to appear.
			Engine.Step();
			Assert.Single(Spawned("Hand"));
			Assert.Equal("1", Object.FindObjectOfType<ComboUI>().GetComponentInChildren<Text>().text);
			Assert.Equal(2, Object.FindObjectsOfType<ThrowMoney>().Length);
			// 200 frames let the thrown coins finish before the total is compared with the count
			// read at the start.
			Engine.Step(200);
			Assert.Equal(coins + 2, PlayerDataHelper.GetResourceAmount(RuntimeDataHolder.Instance.PlayerData, ResourceType.COIN));
			// A tap on the monster behind a hand still in front of it also counts as a tap on the monster.
			Tap(OnScreen(head));
			Engine.Step(3);
			Tap(OnScreen(head));
			Assert.Equal(2, Spawned("Hand").Length);
			MonsterTalk talk = null;
			// Engine.Step is in the loop's iterator part, so it runs only after a check found no
			// active MonsterTalk; the loop gives up after 200 frames.
			for (int i = 0; i < 200 && talk == null; i++, Engine.Step()) talk = Object.FindObjectsOfType<MonsterTalk>().FirstOrDefault(t => t.gameObject.activeInHierarchy);
			Assert.Contains(talk.GetComponentInChildren<Text>().text, new[] { LocalizationManager.Instance.GetLocalizedString(31001), LocalizationManager.Instance.GetLocalizedString(31002) });
			// The next taunt waits its cooldown (5 s) from the end of this bubble, not from its start.
			System.Func<bool> talking = () => Object.FindObjectsOfType<MonsterTalk>().Any(t => t.gameObject.activeInHierarchy);
			// Waits, for up to 100 frames, until the bubble closes, so the frame counts below
			// start from its end.
			for (int i = 0; i < 100 && talking(); i++) Engine.Step();
			Engine.Step(120);
			Assert.False(talking());
			// Nothing shows 120 frames after the end and the taunt shows by 160, which puts the
			// cooldown between those two counts from the end of the bubble.
			Engine.Step(40);
			Assert.True(talking());
		}
	

		[Fact]
		public void KillingTheMonster_WinsAndSavesTheStage_ThenWinLoseUIGoesToTheMapOrPlaysAgain()
		{
			MonsterController monster = EnterStage();
			bool? ended = null;
			// The listener keeps the bool that GAME_END_GAMEPLAY carries; ended stays null if the
			// event never fires, and xUnit's Assert.True on a null bool? fails.
			EventCenter.AddListener(GameEvent.GAME_END_GAMEPLAY, d => ended = (d as Notification<bool>).Parameter);
			KillWithTheHand(monster);
			Assert.True(monster.IsDead());
			WinLoseUI result = null;
			// Up to 400 frames for the result screen to appear; the step runs only after a check
			// that found none.
			for (int i = 0; i < 400 && result == null; i++, Engine.Step()) result = Object.FindObjectOfType<WinLoseUI>();
			Assert.True(ended);
			Assert.True(result.Win && result.WinObject.activeSelf);
			Assert.True(RuntimeDataHolder.Instance.PlayerData.HasPassStage("10001"));
			Assert.True(RuntimeDataHolder.Instance.PlayerData.HasStage("10002"));
			// Read from the file on disk, so this checks that the save was written, not only the
			// data held in memory.
			Assert.Contains("10002", File.ReadAllText(Path.Combine(DataPath, "SavedData", "Auto-saved.json")));

			Engine.Step(40);
			Press(result.AgainBtn.transform);
			Engine.Step(3);
			// Again reloads the stage by itself, so Play is not pressed; the new monster must
			// start at full HP.
			monster = EnterStage(false);
			Assert.Equal(100, monster.monsterData.HPData.Value);
			KillWithTheHand(monster);
			result = null;
			for (int i = 0; i < 400 && result == null; i++, Engine.Step()) result = Object.FindObjectOfType<WinLoseUI>();
			Engine.Step(40);
			Press(result.MapBtn.transform);
			Engine.Step(3);
			Assert.Equal("Map", SceneManager.GetActiveScene().name);
		}

		[Fact]
		public void OnAChallengeStage_TheMonsterRevives()
		{
			BootTo("LogIn");
			Engine.Step(30);
			// Sets the stage and enters 20001 directly, bypassing the log-in Play, which enters
			// 10001 while it is not passed; EnterStage therefore must not press Play.
			Singleton<GameData>.Instance.BattleStageID = "20001";
			Client.WorldMap.ProcessManager.EnterGamePlay("20001");
			MonsterController monster = EnterStage(false);
			KillWithTheHand(monster);
			Assert.True(monster.IsDead());
			// 150 frames after the kill, the monster is alive again at 100 HP and no result screen
			// exists, so a death on this stage does not end the battle.
			Engine.Step(150);
			Assert.False(monster.IsDead());
			Assert.Equal(100, monster.monsterData.HPData.Value);
			Assert.Null(Object.FindObjectOfType<WinLoseUI>());
		}
	

		[Fact]
		public void DraggingAndDroppingTheMonster_HurtsItOnTheFloor_WithTheControlHintsOfAFirstFight()
		{
			MonsterController monster = EnterStage();
			ControlTeachingUI hints = ControlTeachingUI.Instance;
			// The same Text is checked after each step, so the hint changes its text in place.
			Text hint = hints.GetComponentInChildren<Text>();
			Assert.True(hints.gameObject.activeSelf && hints.GetDragTeachingActive());
			Assert.Equal(LocalizationManager.Instance.GetLocalizedString(41108), hint.text);

			// The pointer is pressed on the head, then moved to the pelvis while still held over
			// two frames; this movement is what switches PlayerController to Drag and freezes the
			// puppet.
			Engine.SetPointer(OnScreen(monster.puppetMasterHead), true);
			Engine.Step();
			Engine.SetPointer(OnScreen(monster.puppetMasterRoot), true);
			Engine.Step(2);
			Assert.Equal(PlayerController.MouseType.Drag, PlayerController.mouseType);
			Assert.Equal(RootMotion.Dynamics.PuppetMaster.State.Frozen, monster.puppetMaster.state);
			Assert.False(hints.GetDragTeachingActive());
			// Releasing over the pelvis ends the drag, and the hint moves on to its next text.
			Engine.SetPointer(OnScreen(monster.puppetMasterRoot), false);
			Engine.Step();
			Assert.Equal(PlayerController.MouseType.Mouse, PlayerController.mouseType);
			Assert.True(hints.gameObject.activeSelf);
			Assert.Equal(LocalizationManager.Instance.GetLocalizedString(41104), hint.text);

			GameObject floor = GameObject.Find("GamePlaySite");
			GameObject pelvis = monster.puppetMasterRoot;
			// Both landings use the pelvis collider; the one built with the smaller vectors (5
			// against 20) does no damage, and the harder one takes 5 HP and hides the hints.
			floor.SendMessage("OnCollisionEnter", new Collision(pelvis.GetComponent<Collider>(), pelvis.transform.position, Vector3.down, new Vector3(0f, 5f, 0f)));
			Assert.Equal(100, monster.monsterData.HPData.Value);
			floor.SendMessage("OnCollisionEnter", new Collision(pelvis.GetComponent<Collider>(), pelvis.transform.position, Vector3.down * 20f, new Vector3(0f, 20f, 0f)));
			Assert.Equal(95, monster.monsterData.HPData.Value);
			Assert.False(hints.gameObject.activeSelf);
			Engine.Step(40); // the puppet, let go, stands again
			Assert.True(monster.Agent.enabled);
			Engine.Step(160);
			Assert.True(hints.gameObject.activeSelf);
		}

		[Fact]
		public void WithDiamondsFor10207_TheFirstPurchaseTeachingShowsOnceTheMonsterIsLow_AndBuysItThroughItsMenu()
		{
			MonsterController monster = EnterStage();
			// Starting at 55, one hand hit (5 HP) brings it to 50; the teaching is absent before
			// the hit and present after it, so this hit is what shows it.
			monster.monsterData.HPData.SetValue(55);
			Tap(OnScreen(monster.puppetMasterHead));
			Assert.Null(Object.FindObjectOfType<FirstBuyWeaponTeaching>());
			Touch(Spawned("Hand")[0], monster.puppetMasterHead);
			FirstBuyWeaponTeaching teaching = Object.FindObjectOfType<FirstBuyWeaponTeaching>();
			Assert.True(teaching.gameObject.activeInHierarchy);

			int diamonds = PlayerDataHelper.GetResourceAmount(RuntimeDataHolder.Instance.PlayerData, ResourceType.DIAMOND);
			// The purchase goes only through the teaching's own objects: its menu button, Group1,
			// the item, Buy and then the ConfirmUI's Confirm.
			Press(teaching.transform.Find("OpenWeaponMenu"));
			Transform menu = teaching.transform.Find("WeaponMenu");
			Press(menu.Find("GroupButtons/Group1"));
			// Single throws unless exactly one button in the grid is enabled, so this also checks
			// that only one item can be picked.
			Press(menu.Find("Items/Grid").GetComponentsInChildren<Button>().Single(b => b.enabled).transform);
			Assert.Equal(LocalizationManager.Instance.GetLocalizedString(50207), menu.Find("CommonText").GetComponent<Text>().text);
			Press(menu.Find("BuyOrUse"));
			Press(UIManager.GetUI("ConfirmUI").transform.Find("Confirm"));
			Assert.True(RuntimeDataHolder.Instance.PlayerData.HasWeapon("10207"));
			Assert.Equal(diamonds - 15, PlayerDataHelper.GetResourceAmount(RuntimeDataHolder.Instance.PlayerData, ResourceType.DIAMOND));
			Assert.Equal("10207", Singleton<GamePlayData>.Instance.playerController.WeaponData.ID);
		}
	}
}
