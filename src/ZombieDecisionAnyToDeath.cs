/*
 * Chooses the death transition once the zombie's hit points are zero or below, so damage beyond
 * the last point still counts.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "FSM/Zombie/ZombieDecisionAnyToDeath")]
public class ZombieDecisionAnyToDeath : FSM.Decision
{
    public override bool Decide(FSM.Controller controller)
    {
        Zombie zombieController = (Zombie)controller;

        if (zombieController.currentHP() <= 0)
        {
            return true;
        }
        else { return false; }
    }
}
