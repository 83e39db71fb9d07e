/*
 * Drives the battle's state machine. Awake hides the banner ad and registers InitialState and
 * IdleState under INITIAL and IDLE. GameBaseState is the common base: it keeps the ProcessManager
 * for coroutines and state changes, and it unloads unused assets when a state exits.
 */
using Client;
using Client.Advertisements;
using Client.Models;
using Client.Models.GameSettingData;
using JALVEDOR.Library;
using EvtaRio.Library;
using UnityEngine;

namespace HitMonster.Game
{
	public class ProcessManager : ProcessBaseManager<ProcessManager.State>
	{

		public enum State
		{
			INITIAL,
			IDLE,
			GAME_RESULT,
			PRE_BATTLE_DIALOG,
			POST_BATTLE_DIALOG
		}

        protected override void Awake()
        {

            AdvertisementsHandler.Ads.HideBanner();

			stateMachine.AddState( State.INITIAL, new InitialState(this) );
			stateMachine.AddState( State.IDLE, new IdleState(this) );

        }
    }

	public class GameBaseState : IState
	{
		protected ProcessManager processManager;

		public GameBaseState(ProcessManager pProcessManager)
		{

			processManager = pProcessManager;

		}

		public virtual void OnEnter()
		{
		}

		public virtual void OnProcess()
		{
		}

		public virtual void OnExit()
		{

			// Runs only in states that call base.OnExit.
			Resources.UnloadUnusedAssets();

		}

		public virtual void Dispose()
		{
		}
	}
}
