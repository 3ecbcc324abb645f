/*
 * Runs on entering the death state. It plays the death animation, spawns optional particles, parks
 * and disables the attack collider, and drops the zombie's item.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "FSM/Zombie/ZombieActionDieEnter")]
public class ZombieActionDieEnter : FSM.Action
{
    public override void Act(FSM.Controller controller)
    {
        // The cast throws if the controller is not a Zombie.
        Zombie zombieController = (Zombie)controller;

        //makes sure you cant collide more than once with the zombie
        zombieController.gameObject.layer = 18;

        if (zombieController.deadParticles != null)
        {
            Instantiate(zombieController.deadParticles, zombieController.transform.position, Quaternion.identity);
        }

        zombieController.SetAnimationTrigger("Death");

        // Parks the collider 50 units above the zombie before disabling it, the same position
        // AttackDisable uses.
        zombieController.attackCollider.transform.localPosition = new Vector3(0.2f, 50f, 0f);
        zombieController.attackCollider.SetActive(false);

        zombieController._dp.DropItem();
    }
}
