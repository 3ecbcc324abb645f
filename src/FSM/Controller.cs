using UnityEngine;

namespace FSM
{
    using UnityEngine;

    /// <summary>
    /// Runs the current state each update. The first transition whose chosen state differs from
    /// the current one moves to it: exit actions of the old state, then enter actions of the new.
    /// </summary>
    public class Controller : MonoBehaviour
    {
        public State currentState;

        public virtual void Start()
        {
            Run(currentState.enterActions);
        }

        public virtual void Update()
        {
            Run(currentState.updateActions);
            foreach (Transition transition in currentState.transitions)
            {
                State next = transition.decision.Decide(this) ? transition.trueState : transition.falseState;
                // No state on the chosen side means stay.
                if (next != null && next != currentState)
                {
                    Run(currentState.exitActions);
                    currentState = next;
                    Run(currentState.enterActions);
                    return;
                }
            }
        }

        void Run(Action[] actions)
        {
            foreach (Action action in actions)
            {
                action.Act(this);
            }
        }

        public void SetAnimationTrigger(string name)
        {
            GetComponentInChildren<Animator>().SetTrigger(name);
        }

        public void SetAnimationBool(string name, bool value)
        {
            GetComponentInChildren<Animator>().SetBool(name, value);
        }
    }
}
