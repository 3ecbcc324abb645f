/*
 * Returns true, taking the hooked transition, whenever the zombie's isHooked reports true, and
 * false otherwise.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "FSM/Zombie/ZombieDecisionAnyToHooked")]
public class ZombieDecisionAnyToHooked : FSM.Decision
{
    public override bool Decide(FSM.Controller controller)
    {
        Zombie zombieController = (Zombie)controller;

        if (zombieController.isHooked())
        {
            return true;
        }
        else
        {
            return false;
        }
    }
}
