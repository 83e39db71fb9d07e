/*
 * Runs one current state out of the states added by id. StartMachine enters the first state,
 * UpdateMachine processes the current one, and ChangeToState exits the current state and enters
 * the next at once. The next state is current before its OnEnter runs, so a state may change
 * state again from its OnEnter. Dispose disposes every state and leaves no current state.
 */
using System.Collections.Generic;

namespace JALVEDOR.Library
{
	public class StateMachine<TStateId>
	{
		private Dictionary<TStateId, IState> states = new Dictionary<TStateId, IState>();
		private IState currentState;

		public void AddState(TStateId pStateId, IState pState)
		{
			states.Add(pStateId, pState);
		}

		public void StartMachine(TStateId pStateId)
		{
			ChangeToState(pStateId);
		}

		public void UpdateMachine()
		{
			if (currentState != null)
			{
				currentState.OnProcess();
			}
		}

		public void ChangeToState(TStateId pStateId)
		{
			IState nextState = states[pStateId];
			if (currentState != null)
			{
				currentState.OnExit();
			}
			currentState = nextState;
			currentState.OnEnter();
		}

		public IState GetState(TStateId pStateId)
		{
			return states[pStateId];
		}

		public void Dispose()
		{
			currentState = null;
			foreach (IState state in states.Values)
			{
				state.Dispose();
			}
			states.Clear();
		}
	}
}
