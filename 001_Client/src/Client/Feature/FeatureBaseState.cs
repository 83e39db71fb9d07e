/*
 * Base for ProcessManager states: keeps the manager so a state can request transitions, requires
 * OnEnter, and leaves OnExit, OnProcess and Dispose as empty defaults.
 */
using JALVEDOR.Library;

namespace Client.Feature
{
    public abstract class FeatureBaseState : IState
    {
        protected ProcessManager processManager;

        public FeatureBaseState(ProcessManager pProcessManager)
        {
            this.processManager = pProcessManager;
        }

        public abstract void OnEnter();

        public virtual void OnExit()
        {

        }

        public virtual void OnProcess()
        {

        }

        public virtual void Dispose()
        {

        }
    }
}
