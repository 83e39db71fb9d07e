// The host's part of the game: the scenes the engine stand-in loads, each with the root objects
// its code needs (Unity's scene files are not here). Registration order is the build order.
using UnityEngine;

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
			Engine.RegisterScene(LOG_IN, () => EvtaRio.Library.UIManager.GetUI("LogInUI"));
			Engine.RegisterScene(MAP, () => new GameObject("ProcessManager").AddComponent<Client.WorldMap.ProcessManager>());
			Engine.RegisterScene(GAME_PLAY, BuildGamePlay);
			Engine.RegisterScene("Stage01", BuildStage);
			Engine.RegisterScene("Stage02", BuildStage);
		}

		// The battle: the event system, the main camera looking at the monster's spot from the front
		// with the player's input on it (and the joint a dragged monster hangs from), and the battle flow.
		private static void BuildGamePlay()
		{
			new GameObject("EventSystem").AddComponent<UnityEngine.EventSystems.EventSystem>();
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
