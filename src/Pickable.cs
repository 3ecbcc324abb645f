using UnityEngine;

public class Pickable : MonoBehaviour
{
    [SerializeField] string pickUpType;
    [SerializeField] int amount;
    void OnTriggerEnter2D(Collider2D other)
    {
        // Only a collider with an Inventory picks it up; others leave it in place.
        if(other.gameObject.GetComponent<Inventory>() != null)
        {
            other.gameObject.GetComponent<Inventory>().AddItem(pickUpType, amount);
            Destroy(this.gameObject);
        }
    }
}
