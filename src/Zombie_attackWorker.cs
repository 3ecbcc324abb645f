/*
 * Shows the attack collider just in front of the zombie, then hides it again parked 50 units up.
 * AttackDisable also sets the parent Zombie's attackFinished, which lets the attack state give way
 * to chase.
 */
using UnityEngine;

public class Zombie_attackWorker : MonoBehaviour
{

    [SerializeField] private GameObject attackCollider;


    private void AttackEnable()
    {
        attackCollider.SetActive(true);
        attackCollider.transform.localPosition = new Vector3(0.2f, 0f, 0f);
    }

    private void AttackDisable()
    {
        attackCollider.transform.localPosition = new Vector3(0.2f, 50f, 0f);
        attackCollider.SetActive(false);
        // Requires the Zombie component to sit on this object's parent.
        transform.parent.GetComponent<Zombie>().attackFinished = true;
    }



}
