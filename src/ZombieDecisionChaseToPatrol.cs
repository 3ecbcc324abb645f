/*
 * Returns to patrol once the player is farther than chaseDistance. The distance is measured in 3D,
 * so any z offset adds to it.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "FSM/Zombie/ZombieDecisionChaseToPatrol")]
public class ZombieDecisionChaseToPatrol : FSM.Decision
{
    public override bool Decide(FSM.Controller controller)
    {
        Zombie zombieController = (Zombie)controller;
        if (Vector3.Distance(zombieController.player.position, zombieController.transform.position) > zombieController.chaseDistance)
        {
            return true;
        }
        else { return false; }
    }
}
