// The host's part of the game: the scenes the engine stand-in loads, each with the root objects
// its code needs (Unity's scene files are not here). Registration order is the build order.
// The first commit's test panels each get a scene of their own, named after the panel's class.
using Action = System.Action;
using Type = System.Type;
using System.Collections;
using Client.Models.GameSettingData;
using EvtaRio.Library;
using HitMonster.Feature;
using HitMonster.Game;
using HitMonster.Game.Monster;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Host
{
	public static class Scenes
	{
		public const string START = "Start";
		public const string LOG_IN = "LogIn";
		public const string MAP = "Map";
		public const string GAME_PLAY = "GamePlay";

		public static void Register()
		{
			Engine.RegisterScene(START, () =>
			{
				new GameObject("LogoUI").AddComponent<Animator>();
				new GameObject("ProcessManager").AddComponent<Client.Feature.ProcessManager>();
			});
			Engine.RegisterScene(LOG_IN, () =>
			{
				AddEventSystem();
				UIManager.GetUI("LogInUI");
			});
			Engine.RegisterScene(MAP, () =>
			{
				AddEventSystem();
				new GameObject("ProcessManager").AddComponent<Client.WorldMap.ProcessManager>();
			});
			Engine.RegisterScene(GAME_PLAY, BuildGamePlay);
			Engine.RegisterScene("Stage01", BuildStage);
			Engine.RegisterScene("Stage02", BuildStage);

			foreach (Type panel in new[] { typeof(TestVersion), typeof(TestClipboard), typeof(TestFacebook), typeof(TestAdmob), typeof(TestAdvertisements), typeof(TestCMPlaySDK), typeof(TestWeaponItems), typeof(TestAsyncFileIO), typeof(TestSavedData), typeof(TestSavedDataManager), typeof(TestDataTransmission) })
			{
				Engine.RegisterScene(panel.Name, () => new GameObject(panel.Name).AddComponent(panel));
			}
			Engine.RegisterScene(nameof(TestLoadScene), () =>
			{
				StartUp();
				AddEventSystem();
				TestLoadScene panel = new GameObject(nameof(TestLoadScene)).AddComponent<TestLoadScene>();
				AddButton(panel.transform, "ChangeScene", panel.OnChangScene);
				AddButton(panel.transform, "Reset", panel.OnReset);
			});
			Engine.RegisterScene(nameof(testMenu), () =>
			{
				StartUp();
				AddEventSystem();
				testMenu panel = new GameObject(nameof(testMenu)).AddComponent<testMenu>();
				foreach (string stage in new[] { "10001", "10002" }) AddButton(panel.transform, stage, () => panel.OnButtonDown(stage));
			});
			Engine.RegisterScene(nameof(TestChangeMonster), () => BuildInBattle(() =>
			{
				GamePlayData play = Singleton<GamePlayData>.Instance;
				MonsterController first = play.monsterController;
				// Stage 10002's monster beside the battle's, spawned as the battle spawns its own.
				play.MonsterID = Singleton<GameData>.Instance.GetStageData("10002").MonsterIDs;
				play.InitMonsterData();
				Singleton<GameObjectHolder>.Instance.InitializeMonster();
				TestChangeMonster panel = new GameObject(nameof(TestChangeMonster)).AddComponent<TestChangeMonster>();
				panel.monsterList = new System.Collections.Generic.List<MonsterController> { first, play.monsterController };
				panel.playerController = Camera.main.GetComponent<PlayerController>();
				AddButton(panel.transform, "Change", panel.OnChangeButton);
			}));
			Engine.RegisterScene(nameof(TestBackgroundFollowCamera), () => BuildInBattle(() =>
			{
				GameObject background = new GameObject("Background");
				background.AddComponent<Image>();
				background.AddComponent<TestBackgroundFollowCamera>();
			}));
		}

		// The game's data (settings tables, localization, the save) loaded as the start loads them:
		// the start's ProcessManager, which then waits for a logo that a test scene does not hold, and
		// the scene checker that the start makes when the logo ends.
		private static MonoBehaviour StartUp()
		{
			Client.Game.GameSceneChecker.DoInitialization();
			return new GameObject("ProcessManager").AddComponent<Client.Feature.ProcessManager>();
		}

		// What carries a player's presses to a scene's UI, as each of Unity's scenes holds one.
		private static void AddEventSystem()
		{
			new GameObject("EventSystem").AddComponent<UnityEngine.EventSystems.EventSystem>();
		}

		private static void AddButton(Transform pParent, string pName, UnityAction pOnClick)
		{
			GameObject button = new GameObject(pName);
			button.transform.SetParent(pParent);
			button.AddComponent<Image>();
			button.AddComponent<Button>().onClick.AddListener(pOnClick);
		}

		// A panel in the battle: once the game's data is loaded, stage 10001's battle loads beside the
		// panel's scene (GamePlay and the stage, additively), and the panel joins it when its monster is there.
		private static void BuildInBattle(Action pAddPanel)
		{
			StartUp().StartCoroutine(EnterBattle(pAddPanel));
		}

		private static IEnumerator EnterBattle(Action pAddPanel)
		{
			yield return null;
			StageData stage = Singleton<GameData>.Instance.GetStageData("10001");
			Singleton<GameData>.Instance.BattleStageID = stage.ID;
			Singleton<GamePlayData>.Instance.MonsterID = stage.MonsterIDs;
			SceneManager.LoadScene(GAME_PLAY, LoadSceneMode.Additive);
			SceneManager.LoadScene(stage.Name, LoadSceneMode.Additive);
			while (Singleton<GamePlayData>.Instance.monsterController == null) yield return null;
			pAddPanel();
		}

		// The battle: the event system, the main camera looking at the monster's spot from the front
		// with the player's input on it (and the joint a dragged monster hangs from), and the battle flow.
		private static void BuildGamePlay()
		{
			AddEventSystem();
			GameObject camera = new GameObject("Main Camera");
			camera.tag = "MainCamera";
			camera.transform.position = new Vector3(0f, 1.5f, -10f);
			camera.AddComponent<Camera>();
			GameObject followMouse = new GameObject("FollowMouse");
			followMouse.AddComponent<Rigidbody>().isKinematic = true;
			followMouse.AddComponent<ConfigurableJoint>();
			camera.AddComponent<PlayerController>().FollowMouseObject = followMouse;
			new GameObject("ProcessManager").AddComponent<HitMonster.Game.ProcessManager>();
		}

		// A stage: the floor the monster falls on (GamePlaySite) and the wall behind it that takes
		// taps and swipes on empty space (TouchLayer).
		private static void BuildStage()
		{
			Object.Instantiate(Resources.Load<GameObject>("Prefab/Stage/GamePlaySite")).name = "GamePlaySite";
			GameObject wall = new GameObject("TouchWall");
			wall.layer = LayerMask.NameToLayer("TouchLayer");
			wall.transform.position = new Vector3(0f, 0f, 3f);
			wall.AddComponent<BoxCollider>().size = new Vector3(40f, 40f, 0.1f);
		}
	}
}
