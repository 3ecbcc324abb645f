/*
 * Leaves attack for chase only when the player is beyond attackDistance and attackFinished is set,
 * so distance alone does not cut an attack short.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "FSM/Zombie/ZombieDecisionAttackToChase")]
public class ZombieDecisionAttackToChase : FSM.Decision
{
    public override bool Decide(FSM.Controller controller)
    {
        Zombie zombieController = (Zombie)controller;
        if (Vector3.Distance(zombieController.player.position, zombieController.transform.position) > zombieController.attackDistance && zombieController.attackFinished)
        {
            return true;
        }
        else { return false; }
    }
}
