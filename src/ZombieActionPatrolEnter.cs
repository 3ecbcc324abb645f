/*
 * On entering patrol, sets the zombie's Watching animator bool to true; the patrol exit action
 * clears it again.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "FSM/Zombie/ZombieActionPatrolEnter")]
public class ZombieActionPatrolEnter : FSM.Action
{
    public override void Act(FSM.Controller controller)
    {
        Zombie zombieController = (Zombie)controller;
        zombieController.SetAnimationBool("Watching", true);
    }
}
