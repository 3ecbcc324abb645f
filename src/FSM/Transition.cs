/*
 * Serializable pair linking a Decision to the State chosen when it returns true and the State
 * chosen when it returns false.
 */
using UnityEngine;

namespace FSM
{
    using UnityEngine;

    [System.Serializable]

    public class Transition
    {
        public Decision decision;
        public State trueState;
        public State falseState;
    }
}
