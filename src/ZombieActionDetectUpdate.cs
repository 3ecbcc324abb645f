/*
 * Casts a ray from EyesChecker along its right direction, up to detectDistance and against
 * playerMask only. It stores the hit transform in zombie.player and whether anything was hit in
 * playerDetected; on a miss, player becomes null.
 */
using UnityEngine;
using FSM;

[CreateAssetMenuAttribute(menuName = ("FSM/Zombie/ZombieActionDetectUpdate"))]
public class ZombieActionDetectUpdate : Action
{
    public override void Act(Controller controller)
    {
        var zombie = (Zombie)controller;
        RaycastHit2D hit = Physics2D.Raycast(zombie.EyesChecker.position, zombie.EyesChecker.right, zombie.detectDistance, zombie.playerMask);
        zombie.player = hit.transform;
        if (hit)
        {
            zombie.playerDetected = true;
        } else
        {
            zombie.playerDetected = false;
        }
        
    }
}
