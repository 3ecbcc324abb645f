/*
 * Abstract ScriptableObject asset whose Act performs one behavior on a given FSM Controller.
 */
using UnityEngine;

namespace FSM
{
    using UnityEngine;

    public abstract class Action : ScriptableObject
    {
        public abstract void Act(Controller controller);
    }
}
