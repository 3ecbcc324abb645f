/*
 * Each update moves the zombie horizontally toward the player at chaseVelocity. It stops the
 * zombie instead when either ground checker finds no ground within 0.1 units straight below it.
 */
using UnityEngine;
using FSM;

[CreateAssetMenu(menuName = ("FSM/Zombie/ZombieActionChaseUpdate"))]
public class ZombieActionChaseUpdate : Action
{
    public override void Act(Controller controller)
    {
        var zombie = (Zombie)controller;
        bool groundLeft = Physics2D.Raycast(zombie.groundCheckerL.position, -zombie.groundCheckerL.up, 0.1f, zombie.groundMask);
        bool groundRight = Physics2D.Raycast(zombie.groundCheckerR.position, -zombie.groundCheckerR.up, 0.1f, zombie.groundMask);
        if (groundRight == false || groundLeft == false)
        {
            zombie._rb.velocity = new Vector2(0, 0);
        }
        else
        {
            // Needs zombie.player to be set, and ZombieActionDetectUpdate leaves it null when its
            // ray misses. With the player to the right, the rotation is 0 and the speed is
            // +|chaseVelocity|. Otherwise the zombie is flipped 180 degrees about Y and the speed
            // is negative. The sign is written back into chaseVelocity on the zombie.
            if (zombie.transform.position.x < zombie.player.position.x)
            {
                zombie.transform.rotation = Quaternion.Euler(0, 0, 0);
                zombie.chaseVelocity = Mathf.Abs(zombie.chaseVelocity);
            }
            else
            {
                zombie.transform.rotation = Quaternion.Euler(0, 180, 0);
                zombie.chaseVelocity = -Mathf.Abs(zombie.chaseVelocity);
            }
            zombie._rb.velocity = new Vector2(zombie.chaseVelocity, 0);
        }
        
    }
}
