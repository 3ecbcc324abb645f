/*
 * When the zombie enters the attack state, this clears attackFinished and fires the Attack
 * animation trigger. The cast throws if the controller is not a Zombie.
 */
using UnityEngine;
using FSM;

[CreateAssetMenu(menuName = ("FSM/Zombie/ZombieActionAttackEnter"))]
public class ZombieActionAttackEnter : Action
{
    public override void Act(Controller controller)
    {
        
            var zombie = (Zombie)controller;
            zombie.attackFinished = false;
            zombie.SetAnimationTrigger("Attack");

    }
}
