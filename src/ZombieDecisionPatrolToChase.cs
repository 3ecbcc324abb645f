/*
 * Starts a chase when the zombie's playerDetected flag is set; this decision only reads the flag
 * and never clears it.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "FSM/Zombie/ZombieDecisionPatrolToChase")]
public class ZombieDecisionPatrolToChase : FSM.Decision
{
    public override bool Decide(FSM.Controller controller)
    {
        Zombie zombieController = (Zombie)controller;
        if (zombieController.playerDetected)
        {
            return true;
        }
        else { return false; }
    }
}
