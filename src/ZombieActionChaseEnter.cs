/*
 * When the zombie starts chasing, this sets the Chasing animation flag. The controller must be a
 * Zombie.
 */
using UnityEngine;
using FSM;

[CreateAssetMenu(menuName = ("FSM/Zombie/ZombieActionChaseEnter"))]
public class ZombieActionChaseEnter : Action
{
    public override void Act(Controller controller)
    {
        var zombie = (Zombie)controller;
        zombie.SetAnimationBool("Chasing", true);
    }
}
