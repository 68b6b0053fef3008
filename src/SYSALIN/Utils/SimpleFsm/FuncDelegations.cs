/*
 * Delegates for a simple state machine: an action for a state and a true-or-false transition test.
 */
namespace SYSALIN.Utils.SimpleFsm
{
	public delegate void StateDelegate();
	public delegate bool TransitionDelegate();
}
