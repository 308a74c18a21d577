namespace PribeNex
{
    /// <summary>
    /// A named way from one state to targetState.
    /// </summary>
    public class FsmTransition
    {
        public string name;
        public FsmBaseState targetState;

        public FsmTransition(string name, FsmBaseState targetState)
        {
            this.name = name;
            this.targetState = targetState;
        }
    }
}
