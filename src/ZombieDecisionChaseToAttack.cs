/*
 * Switches from chase to attack when the player is strictly closer than attackDistance; at exactly
 * that distance the zombie keeps chasing.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "FSM/Zombie/ZombieDecisionChaseToAttack")]
public class ZombieDecisionChaseToAttack : FSM.Decision
{
    public override bool Decide(FSM.Controller controller)
    {
        Zombie zombieController = (Zombie)controller;
        if (Vector3.Distance(zombieController.player.position, zombieController.transform.position) < zombieController.attackDistance)
        {
            return true;
        }
        else { return false; }
    }
}
