/*
 * A state run by StateMachine: OnEnter when it becomes current, OnProcess on each machine update
 * while current, OnExit when left, Dispose when the machine is disposed.
 */
namespace JALVEDOR.Library
{
	public interface IState
	{
		void OnEnter();
		void OnProcess();
		void OnExit();
		void Dispose();
	}
}
