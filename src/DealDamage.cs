/*
 * When another collider enters this trigger, hands the serialized damage to that object's
 * ReceiveDamage, which passes it to a Health elsewhere; others are ignored.
 */
using UnityEngine;

public class DealDamage : MonoBehaviour
{
    [SerializeField] private int damage;
    private void OnTriggerEnter2D(Collider2D other) 
    {
        if(other.gameObject.GetComponent<ReceiveDamage>() != null)
        {
            other.gameObject.GetComponent<ReceiveDamage>().SendDamage(damage);
        }
    }
}
