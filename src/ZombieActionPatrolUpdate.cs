/*
 * Each patrol tick records whether an obstacle lies ahead along the eyes' facing. Once turnTimer
 * runs out, it turns the zombie around, reverses patrolVelocity and restarts the timer at one
 * second.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "FSM/Zombie/ZombieActionPatrolUpdate")]


public class ZombieActionPatrolUpdate : FSM.Action
{
    public override void Act(FSM.Controller controller)
    {
        Zombie zombieController = (Zombie)controller;

        zombieController.obstacleDetected = Physics2D.Raycast(zombieController.EyesChecker.position, zombieController.EyesChecker.transform.right, zombieController.detectDistance, zombieController.obstacleMask);

        if (zombieController.turnTimer <= 0)
        {
            // rotation.y is a quaternion component, not an angle: it is 0 for yaw 0 and 1 for yaw
            // 180, so any non-zero value means facing left.
            if (zombieController.transform.rotation.y != 0) //move right
            {
                zombieController.transform.rotation = Quaternion.Euler(0, 0, 0);
            }
            else  //move left
            {
                zombieController.transform.rotation = Quaternion.Euler(0, 180, 0);
            }

            zombieController.patrolVelocity = -zombieController.patrolVelocity;
            zombieController.turnTimer = 1f;
        }

        zombieController.turnTimer -= Time.deltaTime;

    }
}
