/*
 * Abstract ScriptableObject asset whose Decide tests a condition on a given FSM Controller.
 */
using UnityEngine;

namespace FSM
{
    using UnityEngine;

    public abstract class Decision : ScriptableObject
    {
        public abstract bool Decide(Controller controller);
    }
}
