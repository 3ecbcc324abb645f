/*
 * When chasing ends, this sets the zombie's velocity to zero on both axes and clears the Chasing
 * animation flag.
 */
using UnityEngine;
using FSM;

[CreateAssetMenu(menuName = ("FSM/Zombie/ZombieActionChaseExit"))]
public class ZombieActionChaseExit : Action
{
    public override void Act(Controller controller)
    {
        var zombie = (Zombie)controller;
        zombie._rb.velocity = new Vector2(0, 0);
        zombie.SetAnimationBool("Chasing", false);
    }
}
