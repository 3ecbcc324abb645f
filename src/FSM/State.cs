using UnityEngine;

namespace FSM
{
    using UnityEngine;

    /// <summary>
    /// An asset like Action and Decision: the actions run on entering the state, on each update
    /// and on leaving it, and the transitions checked in order after the update actions.
    /// </summary>
    [CreateAssetMenu(menuName = "FSM/State")]
    public class State : ScriptableObject
    {
        public Action[] enterActions = new Action[0];
        public Action[] updateActions = new Action[0];
        public Action[] exitActions = new Action[0];
        public Transition[] transitions = new Transition[0];
    }
}
