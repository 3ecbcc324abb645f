/*
 * Turns a separate attack hitbox on, playing the "Sword" sound through the scene's AudioManager,
 * and off again; each enable needs a matching disable call.
 */
using UnityEngine;

public class AttackWorker : MonoBehaviour
{
    [SerializeField] private GameObject attackCollider;
    [SerializeField] private AudioSource _audio;

    private void AttackEnable() 
    {
        attackCollider.SetActive(true);
        FindObjectOfType<AudioManager>().Play("Sword");
    }

    private void AttackDisable() 
    {
        attackCollider.SetActive(false);
    }
}
