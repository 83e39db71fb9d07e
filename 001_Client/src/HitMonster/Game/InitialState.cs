/*
 * Loads the battle behind a full-screen loading UI. OnEnter queues five steps with
 * SceneResourceLoader, each tagged with a percent shown in its completion callback: activate
 * GamePlay, build the monster data, spawn the monster, copy the stage's ambient light, and a last
 * empty step that sets IsInit. Finishing shows 100%, waits 0.3 seconds, hides the loader,
 * initializes the HUD and changes to IDLE.
 */
using System.Collections;
using System.Collections.Generic;
using Client.Advertisements;
using Client.Models;
using Client.Models.GameSettingData;
using EvtaRio.Library;
using UnityEngine;
using UnityEngine.SceneManagement;
using Client.UI;
using HitMonster.Feature;


namespace HitMonster.Game
{
	public class InitialState : GameBaseState
	{
		FullScreenLoadingUI fullScreenLoadingUI;

		public InitialState( ProcessManager pProcessManager )
			: base( pProcessManager )
		{

		}

		public static bool IsInit
		{
			get;
			set;
		}

		public override void OnEnter()
		{
			base.OnEnter();

			AudioController.Instance.StopMusic();

			fullScreenLoadingUI = UIManager.GetUI( "FullScreenLoadingUI", UIManager.CanvasTarget.Main ) as FullScreenLoadingUI;

			fullScreenLoadingUI.transform.SetAsFirstSibling();
			fullScreenLoadingUI.DoInitialization();

			Initialization( 10,
			() => {

				Scene gameplayScene = SceneManager.GetSceneByName( "GamePlay" );
				SceneManager.SetActiveScene( gameplayScene );
				return;
			} );

			Initialization( 20,
			() => {

				Singleton<GamePlayData>.Instance.InitMonsterData();
				return;
			} );

			// Needs the monster data from the previous step, because InitializeMonster reads
			// monsterData.ModelName.
			Initialization( 30,
			() => {

				Singleton<GameObjectHolder>.Instance.InitializeMonster();
				return;
			} );

			Initialization( 40,
			() => {

				StageData stageData = Singleton<GameData>.Instance.GetStageData( Singleton<GameData>.Instance.BattleStageID );

				// Get the Scene to load 
				Scene stageScene = SceneManager.GetSceneByName( stageData.Name );
				// RenderSettings follow the active scene. Activating the stage scene exposes its
				// ambient colors, which are read here and applied to GamePlay once it is active
				// again.
				SceneManager.SetActiveScene( stageScene );

				Color backColor = RenderSettings.ambientSkyColor;
				Color middleColor = RenderSettings.ambientEquatorColor;
				Color groundColor = RenderSettings.ambientGroundColor;

				// Set the main Scene to the Active scene 
				Scene main = SceneManager.GetSceneByName( "GamePlay" );
				SceneManager.SetActiveScene( main );

				RenderSettings.ambientSkyColor = backColor;
				RenderSettings.ambientEquatorColor = middleColor;
				RenderSettings.ambientGroundColor = groundColor;

				return;
			} );

			// Only this step has a done callback; IsInit is set after its progress has been shown.
			Initialization(
				98,
				() => 
				{
					return;
				},
				() =>
				{
					IsInit = true;
					CheckAreAllDone();

					return;
				} );

		}

		private void Initialization( int progress, System.Action loadAction, System.Action progressChangesDone = null )
		{

			MonoBehaviorSingleton<SceneResourceLoader>.Instance.Load(
			loadAction, () => {

				// Turns the percent into a fraction; for example, 40 becomes 0.4f for the loading
				// bar.
				OnLoadSceneProgress( progress / 100.0f );

				if( progressChangesDone != null )
				{

					progressChangesDone();

				}

				return;

			} );

		}

		private void OnLoadSceneProgress( float pProgress )
		{
			fullScreenLoadingUI.SetLoadingProgress( pProgress );
		}

		/// <summary>
		/// 以上都讀取完畢就把讀取圖示關掉
		/// </summary>
		void CheckAreAllDone()
		{
			AllDone();
		}

		void AllDone()
		{
			OnLoadSceneProgress( 1f );

			// This state is a plain class, so the ProcessManager runs the coroutine.
			processManager.StartCoroutine( WaitAndChangeState( 0.3f ) );
		}

		IEnumerator WaitAndChangeState( float waitTime )
		{
			yield return new WaitForSeconds( waitTime );

			ChangeToNextState();
		}

		private void ChangeToNextState()
		{
			UIManager.HideUI( "FullScreenLoadingUI" );
			var gameHUD = UIManager.GetUI( "GameHUD_new", UIManager.CanvasTarget.Main ) as GameHUD;
			gameHUD.DoInitialization();

			processManager.ChangeState( ProcessManager.State.IDLE );
		}

		public override void OnExit()
		{

			base.OnExit();

		}
	}
}
