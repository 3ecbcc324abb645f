/*
 * On leaving patrol, sets the zombie's Watching animator bool back to false, undoing the patrol
 * enter action.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "FSM/Zombie/ZombieActionPatrolExit")]
public class ZombieActionPatrolExit : FSM.Action
{
    public override void Act(FSM.Controller controller)
    {
        Zombie zombieController = (Zombie)controller;
        zombieController.SetAnimationBool("Watching", false);
    }
}
