/*
 * When another collider enters this trigger, subtracts the serialized damage from that object's
 * Health; objects without a Health component are ignored.
 */
using UnityEngine;

public class Collision : MonoBehaviour
{
    [SerializeField] private int damage;
    private void OnTriggerEnter2D(Collider2D other) 
    {
        if(other.gameObject.GetComponent<Health>() != null)
        { 
            other.gameObject.GetComponent<Health>().LooseHP(damage);
        }
    }
}
