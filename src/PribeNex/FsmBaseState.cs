using System.Collections.Generic;
using UnityEngine;

namespace PribeNex
{
    /// <summary>
    /// A state is a component named after its type, holding the transitions that leave it.
    /// </summary>
    public abstract class FsmBaseState : MonoBehaviour
    {
        readonly List<FsmTransition> _transitions = new List<FsmTransition>();

        public string StateName { get { return GetType().Name; } }

        public void AddTransition(FsmTransition transition)
        {
            _transitions.Add(transition);
        }

        public FsmTransition GetTransition(string transitionName)
        {
            return _transitions.Find(o => o.name == transitionName);
        }

        public abstract void OnEnterState(string fromState);
        public abstract void OnExitState(string toState);
    }
}
