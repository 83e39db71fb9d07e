// The library's components that no game code drives: spawners, particles, animation checks,
// downloads and small helpers, each run on the engine stand-in.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using EvtaRio.Library;
using Gunplay.Game;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

namespace Game.Tests
{
	/// <summary>
	/// Derives from EngineTest, not GameTest: each test gets a reset engine and the TestResources
	/// folder without booting the game.
	/// </summary>
	public class LibraryComponentTests : EngineTest
	{
		[Fact]
		public void Spawners_CopyPrefabsUnderTheirParents()
		{
			GameObject cell = Resources.Load<GameObject>("Prefab/Cell");
			Transform parent = new GameObject("Parent").transform;
			GameObject copy = GameObjectSpawner.Spawn(cell, parent, new Vector3(1, 2, 3));
			Assert.Equal((parent, new Vector3(1, 2, 3)), (copy.transform.parent, copy.transform.localPosition));
			// With no parent the copy stays at the scene root; the false argument below leaves the
			// copy inactive.
			Assert.Null(GameObjectSpawner.SpawnFromResource("Prefab/Cell").transform.parent);
			GameObject inactive = GameObjectSpawner.SpawnFromResource("Prefab/Cell", parent, false);
			Assert.Equal((parent, false), (inactive.transform.parent, inactive.activeSelf));

			GameObject spawned = null;
			// The async spawn never calls back within the call itself; two frames later the
			// callback has run with a copy carrying the prefab's Text.
			GameObjectSpawner.AsyncSpawnFromResource("Prefab/Cell", go => spawned = go);
			Assert.Null(spawned);
			Engine.Step(2);
			Assert.NotNull(spawned.GetComponent<Text>());

			GameObject grid = Object.Instantiate(Resources.Load<GameObject>("Prefab/Grid"));
			GameObject[] cells = grid.GetComponent<GridCellSpawner>().Spawn(3);
			Transform root = grid.transform.Find("Root");
			Assert.Equal(3, root.childCount);
			Assert.All(cells, c => Assert.True(c.activeSelf && c.transform.parent == root));

			var loader = grid.GetComponent<PrefabLoader>();
			var loaded = new List<GameObject>();
			loader.SpawnFinishedCallback = loaded.Add;
			// Each SetPrefab reports its copy; set twice before a frame passes, the first copy has
			// been destroyed (compares equal to null) and only the second stays active under the
			// loader's object.
			loader.SetPrefab(cell);
			loader.SetPrefab(cell);
			Engine.Step(1);
			Assert.Equal(2, loaded.Count);
			Assert.True(loaded[0] == null && loaded[1].activeSelf && loaded[1].transform.parent == grid.transform);
		}

		[Fact]
		public void DestroyerAndFinder_ClearChildrenAndFindByName()
		{
			Transform parent = new GameObject("Holder").transform;
			for (int i = 0; i < 3; i++) new GameObject("Child" + i).transform.SetParent(parent);
			parent.GetChild(1).gameObject.AddComponent<Camera>();
			// Removal is deferred: in the same frame Child1's camera is still found by name, and
			// only after a frame is the holder empty and the camera gone.
			GameObjectDestroyer.DestroyChildren(parent);
			Assert.NotNull(GameComponentFinder.FindComponent<Camera>("Child1"));
			Assert.Null(GameComponentFinder.FindComponent<Camera>("Child0"));
			Engine.Step(1);
			Assert.Equal(0, parent.childCount);
			Assert.Same(parent, GameComponentFinder.FindComponent<Transform>("Holder"));
			Assert.Null(GameComponentFinder.FindComponent<Camera>("Child1"));
		}

		[Fact]
		public void Particles_PlayForTheirLifetimeSpawnOnTimeAndDestroyWhenDone()
		{
			var fxObject = new GameObject("Fx");
			ParticleSystem system = fxObject.AddComponent<ParticleSystem>();
			var fx = fxObject.AddComponent<ParticleSystemExtension>();
			int stops = 0;
			fx.OnStopCallback = () => stops++;
			fx.Play(new Vector3(1, 2, 3));
			Assert.True(system.isPlaying && fxObject.transform.position == new Vector3(1, 2, 3));
			// After 31 frames nothing has stopped yet; by 34 frames the stop callback has fired
			// once and the object is inactive.
			Engine.Step(31);
			Assert.Equal((0, true), (stops, fxObject.activeSelf));
			Engine.Step(3);
			Assert.Equal((1, false), (stops, fxObject.activeSelf));

			ParticleSystem.MainModule main = system.main;
			// With looping on, 90 frames pass without another stop and the object stays active.
			main.loop = true;
			fx.Play();
			Engine.Step(90);
			Assert.Equal((1, true), (stops, fxObject.activeSelf));
			// With a forced 0.5 s lifetime, 17 frames (about 0.57 s) still leave it active, 19
			// frames give the second stop and deactivate it, and four frames later the component
			// itself is destroyed.
			fx.SetForceLifeTime(0.5f);
			fx.Play(true);
			Engine.Step(17);
			Assert.True(fxObject.activeSelf);
			Engine.Step(2);
			Assert.Equal((2, false), (stops, fxObject.activeSelf));
			Engine.Step(4);
			Assert.True(fx == null);

			var spawner = Object.Instantiate(Resources.Load<GameObject>("Prefab/Spawner")).GetComponent<ParticleSpawner>();
			var fired = new List<int>();
			int ends = 0;
			// Records the frame of each spawn: none before BeginSpawn, the first one frame after
			// it, the second 15 or 16 frames after the start, then the end callback within 12 more
			// frames, which also disables the spawner.
			spawner.OnParticleSpawnCallback = (s, setting) => fired.Add(Time.frameCount);
			spawner.OnEndCallback = () => ends++;
			Engine.Step(5);
			Assert.Empty(fired);
			int start = Time.frameCount;
			spawner.BeginSpawn();
			Engine.Step(20);
			Assert.Equal(2, fired.Count);
			Assert.Equal(start + 1, fired[0]);
			Assert.InRange(fired[1] - start, 15, 16);
			Assert.Equal((0, true), (ends, spawner.enabled));
			Engine.Step(12);
			Assert.Equal((1, false), (ends, spawner.enabled));
			// With IsLoop set, 60 frames add two spawns (four in all) with no second end call, and
			// the spawner stays enabled.
			spawner.IsLoop = true;
			spawner.OnParticleSpawnCallback = (s, setting) => fired.Add(Time.frameCount);
			spawner.BeginSpawn();
			Engine.Step(60);
			Assert.Equal((4, 1, true), (fired.Count, ends, spawner.enabled));

			var holder = new GameObject("Holder");
			var child = new GameObject("Particle");
			child.transform.SetParent(holder.transform);
			child.AddComponent<ParticleSystem>();
			// The destroyer on the child removes its parent too: the holder survives 55 frames and
			// is gone by 65.
			child.AddComponent<ParticleSystemAutoDestroyer>();
			Engine.Step(55);
			Assert.True(holder != null);
			Engine.Step(10);
			Assert.True(holder == null);
		}

		[Fact]
		public void AnimationChecker_CallsBackOnceTheStateHasFinished()
		{
			var go = new GameObject("Animated");
			var animator = go.AddComponent<Animator>();
			// The controller holds a 0.5 s Attack clip and an Idle clip of default length.
			animator.runtimeAnimatorController = new RuntimeAnimatorController
			{
				animationClips = new[] { new AnimationClip { name = "Attack", length = 0.5f }, new AnimationClip { name = "Idle" } }
			};
			var checker = go.AddComponent<AnimationChecker>();
			int done = 0;
			// At 1/30 s a frame, 10 frames (0.33 s) fall short of the 0.5 s clip and 20 frames
			// (0.67 s) pass it; the callback runs once and the checker disables itself.
			checker.StartChecking("Attack", () => done++);
			Engine.Step(10);
			Assert.Equal(0, done);
			Engine.Step(10);
			Assert.Equal((1, false), (done, checker.enabled));
			animator.Play("Idle");
			// Checking Attack while Idle plays still calls back, adding 10, within 11 frames, so
			// done reaches 11.
			checker.StartChecking("Attack", () => done += 10);
			Engine.Step(1);
			Engine.Step(10);
			Assert.Equal(11, done);
		}

		[Fact]
		public void WWWHandler_DownloadsTextAndBytesAndReportsFailures()
		{
			// Binding port 0 lets the OS pick a free port, which is released at once for the
			// HttpListener to take.
			var probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			string site = "http://127.0.0.1:" + port + "/";
			using (var server = new HttpListener())
			{
				server.Prefixes.Add(site);
				server.Start();
				// The background thread answers each request: the two known paths get their body
				// with 200, anything else an empty 404.
				new Thread(() =>
				{
					try
					{
						while (server.IsListening)
						{
							HttpListenerContext context = server.GetContext();
							string path = context.Request.Url.AbsolutePath;
							// The space in the requested name reaches the server escaped as %20.
							byte[] body = path == "/hello%20world.txt" ? Encoding.UTF8.GetBytes("hi there") : path == "/data.bin" ? new byte[] { 1, 2, 0, 3 } : new byte[0];
							context.Response.StatusCode = body.Length == 0 ? 404 : 200;
							context.Response.OutputStream.Write(body, 0, body.Length);
							context.Response.Close();
						}
					}
					catch (Exception) { }
				}) { IsBackground = true }.Start();

				WWWFileInfo text = default, binary = default;
				int failures = 0;
				// Success callbacks of the good files and the missing file add 10 each, so
				// failures ends at exactly 1 only when the 404 alone arrives through the failure
				// path.
				WWWHandler.Instance.Connect(site + "hello world.txt", info => text = info, () => failures += 10);
				WWWHandler.Instance.ConnectBinary(site + "data.bin", info => binary = info, () => failures += 10);
				WWWHandler.Instance.Connect(site + "missing.txt", info => failures += 10, () => failures++);
				// Frames run with short sleeps, at most 500 rounds, until all three replies are
				// in.
				for (int i = 0; i < 500 && (text.Text == null || binary.Bytes == null || failures == 0); i++)
				{
					Engine.Step(1);
					Thread.Sleep(5);
				}
				Assert.Equal(("hi there", 8), (text.Text, text.Size));
				Assert.Equal(new byte[] { 1, 2, 0, 3 }, binary.Bytes);
				// A binary download still carries a Text, empty here, and its byte count as Size.
				Assert.Equal((4, ""), (binary.Size, binary.Text));
				Assert.Equal(1, failures);
			}

			// The false form gives an http path with an Android folder; the true form a file URL
			// under Application.dataPath with no platform folder.
			Assert.Equal("http://fileserver.example/AssetBundles/Android/ui", AssetBundlePathUtil.GetAssetBundleFilePath(false, "ui"));
			Assert.Equal("file://" + Application.dataPath + "/AssetBundles/ui", AssetBundlePathUtil.GetAssetBundleRootPath(true, "ui"));
		}

		[Fact]
		public void TextHelpers_LanguageBannedWordsAndCountdowns()
		{
			Assert.Equal(SystemLanguage.English, DeviceLanguage.GetLanguage());
			Assert.True(BanWords.HasBanWords("what the fuck"));
			Assert.True(BanWords.HasBanWords("你媽的"));
			Assert.False(BanWords.HasBanWords("hello friend"));
			// Each bracketed token is filled as a two-digit field, and [ts] is the whole span in
			// seconds: 1 d 2 h 3 m 4 s is 86400 + 7200 + 180 + 4 = 93784.
			Assert.Equal("01:02:03:04 93784", new TimeSpan(1, 2, 3, 4).ToCustomString("[d]:[h]:[m]:[s] [ts]"));
		}

		[Fact]
		public void FrameHelpers_ShowFramesPerSecondAndScrollTextures()
		{
			// At 0.05 s a frame, 11 frames give an FPS text of 20.00 (1 / 0.05) in yellow, and a
			// UV offset of Time.time times the 0.5 scroll speed, above 0.25 once more than 0.5 s
			// has run.
			Engine.DeltaTime = 0.05f;
			try
			{
				var fps = new GameObject("FPS").AddComponent<HUDFPS>();
				fps.uiText = fps.gameObject.AddComponent<Text>();
				var scroller = new GameObject("Water");
				var renderer = scroller.AddComponent<MeshRenderer>();
				scroller.AddComponent<UVAnimComponent>().scrollSpeed = new Vector2(0.5f, 0f);
				Engine.Step(11);
				Assert.Equal(("20.00", Color.yellow), (fps.uiText.text, fps.uiText.color));
				Vector2 offset = renderer.material.GetTextureOffset("_MainTex");
				Assert.Equal(Time.time * 0.5f, offset.x, 4);
				Assert.True(offset.x > 0.25f);
			}
			finally
			{
				Engine.DeltaTime = 1f / 30f;
			}
		}

		[Fact]
		public void CameraHelpers_FaceTheCameraAndFollowTargets()
		{
			GameObject camera = Object.Instantiate(Resources.Load<GameObject>("Prefab/Follower"));
			camera.tag = "MainCamera";
			// With the camera turned 90 degrees about Y and the sign's forward set to left, one
			// frame later the sign faces world right with its up pointing back.
			camera.transform.rotation = Quaternion.Euler(0, 90, 0);
			var facing = new GameObject("Sign").AddComponent<AlwaysFacingCamera>();
			facing.SetForward(Vector3.left);
			Engine.Step(1);
			Assert.True(Vector3.Distance(facing.transform.forward, Vector3.right) < 1e-4f);
			Assert.True(Vector3.Distance(facing.transform.up, Vector3.back) < 1e-4f);

			camera.transform.rotation = Quaternion.identity;
			var follower = camera.GetComponent<CameraFollower>();
			Transform target = new GameObject("Target").transform;
			target.position = new Vector3(1, 2, 3);
			// StartFollow moves the camera at once to the target offset by -10 on z, (1,2,3) to
			// (1,2,-7); a 0.05 rise leaves it there, while a 4-unit shift in x is followed within
			// a frame.
			follower.StartFollow(target);
			Assert.Equal(new Vector3(1, 2, -7), camera.transform.position);
			target.position = new Vector3(1, 2.05f, 3);
			Engine.Step(1);
			Assert.Equal(new Vector3(1, 2, -7), camera.transform.position);
			target.position = new Vector3(5, 2, 3);
			Engine.Step(1);
			Assert.Equal(new Vector3(5, 2, -7), camera.transform.position);

			Transform next = new GameObject("Next").transform;
			next.position = new Vector3(0, 0, 20);
			// After 40 frames the 1 s move ends at (0,0,10), next's (0,0,20) with the same -10
			// offset, and next becomes the follow target.
			follower.MoveTo(next, 1f);
			Engine.Step(40);
			Assert.True(Vector3.Distance(new Vector3(0, 0, 10), camera.transform.position) < 1e-3f);
			Assert.Same(next, follower.followTarget);

			// A new move or follow replaces a move still under way: its completion never follows the old target.
			follower.MoveTo(target, 1f);
			Engine.Step(10);
			follower.MoveTo(next, 1f);
			Engine.Step(25);
			// The second move, 25 frames into its 1 s, has not finished, and no follow target is
			// set meanwhile.
			Assert.Null(follower.followTarget);
			follower.StartFollow(target);
			Engine.Step(40);
			// The replaced moves never complete onto next: 40 frames later the follow stays on
			// target, with the camera at its offset.
			Assert.Same(target, follower.followTarget);
			Assert.Equal(new Vector3(5, 2, -7), camera.transform.position);
		}

		[Fact]
		public void LocalizedTextAndFont_FollowTheLanguage()
		{
			// Once a frame has passed, the label's LocalizedText shows the English entry, size 20
			// and best fit off.
			LocalizationManager.Instance.LoadLocalizedText("Lang", Language.English);
			GameObject label = Object.Instantiate(Resources.Load<GameObject>("Prefab/Label"));
			var changes = new List<string>();
			label.GetComponent<LocalizedText>().TextChangedCallback = changes.Add;
			Text text = label.GetComponent<Text>();
			Engine.Step(1);
			Assert.Equal(("<b>Hi</b>\nthere", 20, false), (text.text, text.fontSize, text.resizeTextForBestFit));
			// Switching language updates the live label at once, font size 30 included.
			LocalizationManager.Instance.LoadLocalizedText("Lang", Language.TraditionalChinese);
			Assert.Equal(("你好", 30), (text.text, text.fontSize));
			Object.Destroy(label);
			Engine.Step(1);
			// The destroyed label reports nothing for this third load: the change list holds only
			// the two earlier texts.
			LocalizationManager.Instance.LoadLocalizedText("Lang", Language.English);
			Assert.Equal(new[] { "<b>Hi</b>\nthere", "你好" }, changes.ToArray());
		}
	}
}
