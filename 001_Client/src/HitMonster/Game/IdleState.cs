/*
 * Runs the battle after loading. OnEnter clears the win flag, subscribes to four game events,
 * revives the monster, connects the main camera's PlayerController to the monster, and may show an
 * ad. OnProcess raises a winning game end once the monster is dead and TempMoney is zero.
 * OnEndGamePlay then records the stage result and shows WinLoseUI, and OnExit and Dispose remove
 * the same listeners.
 */
using EvtaRio.Library;
using UnityEngine;
using HitMonster.Game.Monster;
using HitMonster.Feature;
using Client.Event;
using Client.UI;
using Client.Models.RuntimeDataStructure;
using Client.Models;
using Client.Models.GameSettingData;
using Client.Advertisements;

namespace HitMonster.Game
{
	public class IdleState : GameBaseState
	{
		// Camera
		private Camera MainCamera;
		private PlayerController playerController;

		/// <summary>
		/// Set only by the MONSTER_DEAD event and reset in OnEnter.
		/// </summary>
		private bool HasMonsterDead;

		/// <summary>
		/// Stops OnProcess from raising GAME_END_GAMEPLAY more than once.
		/// </summary>
		private bool hasNotifiedGameEnd;

		public IdleState( ProcessManager pProcessManager ) : base( pProcessManager )
		{
		}

		public override void OnEnter()
		{

			Singleton<GameData>.Instance.BattleWin = false;

			base.OnEnter();
			EventCenter.AddListener( GameEvent.GAME_END_GAMEPLAY, OnEndGamePlay );
			EventCenter.AddListener( GameEvent.MONSTER_DEAD, OnMonsterDead );
			EventCenter.AddListener( GameEvent.RETURN_TO_MAP, OnReturnToMap );
			EventCenter.AddListener( GameEvent.PLAY_AGAIN, OnPlayAgain );

			HasMonsterDead = false;

			//初始化
			MonsterController.Instance.Revive();

			// 取出 MainCamera (給 PlayerUIinput 用)
			MainCamera = Camera.main;
			// The main camera must carry a PlayerController, and
			// GameObjectHolder.monsterController must already be set, which InitialState does
			// before switching here.
			playerController = MainCamera.gameObject.GetComponent<PlayerController>();
			playerController.SetMonsterController( Singleton<GameObjectHolder>.Instance.monsterController );

			Singleton<GamePlayData>.Instance.playerController = playerController;

			// Interstitial ads play only after the first stage has been passed.
			if( Singleton<RuntimeDataHolder>.Instance.PlayerData.HasPassStage( StageData.FIRST_STAGE_ID ) )
				AdvertisementsUtility.PlayInterstitialAdvertisement();

		}

		public override void Dispose()
		{

			OnExit();
		}

		public override void OnExit()
		{

			EventCenter.RemoveListener( GameEvent.GAME_END_GAMEPLAY, OnEndGamePlay );
			EventCenter.RemoveListener( GameEvent.MONSTER_DEAD, OnMonsterDead );
			EventCenter.RemoveListener( GameEvent.RETURN_TO_MAP, OnReturnToMap );
			EventCenter.RemoveListener( GameEvent.PLAY_AGAIN, OnPlayAgain );

		}

		public override void OnProcess()
		{

			// Both conditions must hold: a dead monster with TempMoney above zero waits until
			// TempMoney reaches zero.
			if( HasMonsterDead && Singleton<GamePlayData>.Instance.TempMoney == 0 && !hasNotifiedGameEnd )
			{

				EventCenter.Notify( GameEvent.GAME_END_GAMEPLAY, new Notification<bool>( true ) );
				hasNotifiedGameEnd = true;
			}

		}

		public void OnMonsterDead( EventData pData )
		{

			HasMonsterDead = true;

		}

		/// <summary>
		/// 回去地圖選關場景
		/// </summary>
		/// <param name="pData"></param>
		public void OnReturnToMap( EventData pData )
		{

			//Load地圖選關場景
			MonoBehaviorSingleton<SceneLoader>.Instance.LoadScene( "Map" );
			AdvertisementsUtility.PlayInterstitialAdvertisement();
		}

		public void OnPlayAgain( EventData pData )
		{

			StageData condition = Singleton<GameData>.Instance.GetStageData( Singleton<GameData>.Instance.BattleStageID );

			Singleton<GamePlayData>.Instance.MonsterID = condition.MonsterIDs;

			MonoBehaviorSingleton<AsyncLoader>.Instance.Load2Scene( "GamePlay", condition.Name );
		}

		private void OnEndGamePlay( EventData pData )
		{
			// Expects a Notification<bool>; any other EventData leaves notification null, and
			// reading Parameter then fails.
			Notification<bool> notification = pData as Notification<bool>;
			bool win = notification.Parameter;


			if( win )
			{
				Singleton<GameData>.Instance.BattleWin = true;

				// FirsetWinStageID is filled only when it is empty and the stage was not passed
				// before. The check runs before StageWin below, so it marks a first clear.
				if( string.IsNullOrEmpty( Singleton<GameData>.Instance.FirsetWinStageID ) && !Singleton<RuntimeDataHolder>.Instance.PlayerData.HasPassStage( Singleton<GameData>.Instance.BattleStageID ) )
				{
					Singleton<GameData>.Instance.FirsetWinStageID = Singleton<GameData>.Instance.BattleStageID;
				}

                //執行打怪過關的那個DATA
                Singleton<GameData>.Instance.StageWin( Singleton<GameData>.Instance.BattleStageID );
			}

			var winLoseUI = UIManager.GetUI( "WinLoseUI", UIManager.CanvasTarget.Main ).GetComponent<WinLoseUI>();
			// The UI receives HasMonsterDead, not the win value from the notification.
			winLoseUI.SetUI( HasMonsterDead );
		}
	}
}
