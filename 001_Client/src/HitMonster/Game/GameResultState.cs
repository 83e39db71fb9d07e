/*
 * A game-result state that adds nothing to GameBaseState; leaving it still unloads unused assets
 * through the base OnExit.
 */
using HitMonster.Feature;
using HitMonster.Game.Monster;
using EvtaRio.Library;

namespace HitMonster.Game
{
	public class GameResultState : GameBaseState
	{

		public GameResultState( ProcessManager pProcessManager ) : base( pProcessManager )
		{
		}

		public override void OnEnter()
		{

			base.OnEnter();

		}

		public override void OnExit()
		{

			base.OnExit();

		}
	}
}
