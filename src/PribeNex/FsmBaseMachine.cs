using System.Collections.Generic;

namespace PribeNex
{
    /// <summary>
    /// Runs one added state at a time; DoTransition follows the current state's transition of that
    /// name, calling OnExitState on the old state and OnEnterState on the new one.
    /// </summary>
    public class FsmBaseMachine<T> where T : FsmBaseState
    {
        readonly List<T> _states = new List<T>();
        T _currentState;

        public void AddState(T state)
        {
            _states.Add(state);
        }

        public void RunFSM(T startState)
        {
            _currentState = startState;
            _currentState.OnEnterState(string.Empty);
        }

        public void DoTransition(string transitionName)
        {
            FsmTransition transition = _currentState.GetTransition(transitionName);
            if (transition == null)
                return;
            T nextState = _states.Find(o => o == transition.targetState);
            if (nextState == null)
                return;

            T previousState = _currentState;
            previousState.OnExitState(nextState.StateName);
            _currentState = nextState;
            _currentState.OnEnterState(previousState.StateName);
        }
    }
}
