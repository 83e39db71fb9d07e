// The library's jobs that run with the frame loop: screen flow, timers, audio.
using System.Collections.Generic;
using EvtaRio.Library;
using JALVEDOR.Library;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The tests move the frame loop with Engine.Step and check the order of what the components
	/// log or do.
	/// </summary>
	public class LibraryFrameTests : EngineTest
	{
		public enum Flow { Menu, Play }

		/// <summary>
		/// Logs each callback: + on enter, the bare name per process, - on exit, x on dispose.
		/// </summary>
		class LoggedState : IState
		{
			readonly List<string> log;
			readonly string name;
			public LoggedState(List<string> pLog, string pName) { log = pLog; name = pName; }
			public void OnEnter() { log.Add(name + "+"); }
			public void OnProcess() { log.Add(name); }
			public void OnExit() { log.Add(name + "-"); }
			public void Dispose() { log.Add(name + "x"); }
		}

		class FlowManager : ProcessBaseManager<Flow>
		{
			public readonly List<string> Log = new List<string>();

			/// <summary>
			/// Registers both states on the manager's stateMachine in Awake.
			/// </summary>
			protected override void Awake()
			{
				stateMachine.AddState(Flow.Menu, new LoggedState(Log, "Menu"));
				stateMachine.AddState(Flow.Play, new LoggedState(Log, "Play"));
			}
		}

		[Fact]
		public void ProcessManager_RunsItsStatesWithTheFrames()
		{
			// Set before the component is added, so the manager begins in Menu.
			FlowManager.SetInitialState(Flow.Menu);
			FlowManager manager = new GameObject("Flow").AddComponent<FlowManager>();
			Engine.Step(2);
			manager.ChangeState(Flow.Play);
			Engine.Step(1);
			Object.Destroy(manager.gameObject);
			Engine.Step(1);
			// Menu enters and runs in two frames; ChangeState exits Menu and enters Play; Play
			// runs in the next two frames; destroying the object disposes both registered states,
			// not only the current one.
			Assert.Equal("Menu+ Menu Menu Menu- Play+ Play Play Menux Playx", string.Join(" ", manager.Log));
		}

		[Fact]
		public void CountDownTimer_FiresOnceAsFramesPassUntilRemoved()
		{
			int fired = 0, removedFired = 0;
			var timer = new CountDownTimer(0.1f, () => fired++);
			var removed = new CountDownTimer(0.1f, () => removedFired++);
			TimerManager.Instance.AddHeartbeat(timer);
			TimerManager.Instance.AddHeartbeat(removed);
			Engine.Step(2);
			// Removed after two frames, so its remaining time is 0.1 - 2 × DeltaTime, while the
			// kept timer fires once in the next ten frames.
			TimerManager.Instance.RemoveHeartbeat(removed);
			Assert.Equal(0, fired);
			Engine.Step(10);
			Assert.Equal((1, 0), (fired, removedFired));
			Assert.True(timer.IsTimeUp);
			Assert.Equal(0.1f - 2 * Engine.DeltaTime, removed.RemainingTime, 4);
		}

		[Fact]
		public void AudioController_PlaysByNameKeepsLastMusicAndHonoursMute()
		{
			AudioController audio = AudioController.Instance;
			AudioSource[] sources = audio.GetComponents<AudioSource>();
			// Music is the controller's first AudioSource, sound its second.
			AudioSource music = sources[0], sound = sources[1];

			audio.PlayMusic("BGM", true);
			audio.PlaySound("click_01");
			Engine.Step(2);
			Assert.Equal(("BGM", true), (music.clip.name, music.loop));
			Assert.True(music.isPlaying);
			Assert.Equal("click_01", sound.clip.name);
			Assert.True(sound.isPlaying);

			audio.SetMusic(false);
			Assert.False(music.isPlaying);
			// Asked for while music is off, no clip is set; SetMusic(true) then plays this last
			// request, Boss, without looping.
			audio.PlayMusic("Boss", false);
			Engine.Step(2);
			Assert.Null(music.clip);
			audio.SetMusic(true);
			Engine.Step(2);
			Assert.Equal(("Boss", false), (music.clip.name, music.loop));

			Engine.Step(60);
			audio.SetSound(false);
			// With sound off, PlaySound neither sets a clip nor plays.
			audio.PlaySound("click_02");
			Engine.Step(2);
			Assert.False(sound.isPlaying);
			Assert.Null(sound.clip);
		}
	}
}
