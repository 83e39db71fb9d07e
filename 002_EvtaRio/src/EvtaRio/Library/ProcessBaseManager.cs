/*
 * Base for MonoBehaviours that run a screen flow as a state machine keyed by TStateId: Start
 * enters the initial state, Update advances the machine each frame, and OnDestroy disposes it. The
 * initial state is static for each TStateId, so SetInitialState must run before Start and applies
 * to every manager that uses the same key type.
 */
using JALVEDOR.Library;
using UnityEngine;

namespace EvtaRio.Library
{
    public abstract class ProcessBaseManager<TStateId> : MonoBehaviour
    {
        protected StateMachine<TStateId> stateMachine = new StateMachine<TStateId>();
        private static TStateId initialState;

        public static void SetInitialState(TStateId pStateId)
        {
            ProcessBaseManager<TStateId>.initialState = pStateId;
        }

        protected abstract void Awake();

        protected virtual void OnDestroy()
        {
            stateMachine.Dispose();
        }

        private void Start()
        {
            stateMachine.StartMachine(ProcessBaseManager<TStateId>.initialState);
        }

        private void Update()
        {
            stateMachine.UpdateMachine();
        }

        public void ChangeState(TStateId pState)
        {
            stateMachine.ChangeToState(pState);
        }

        public IState GetState(TStateId pState)
        {
            return stateMachine.GetState(pState);
        }
    }
}
