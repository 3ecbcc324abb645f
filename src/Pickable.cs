using UnityEngine;

public class Pickable : MonoBehaviour
{
    [SerializeField] string pickUpType;
    [SerializeField] int amount;
    void OnTriggerEnter2D(Collider2D other)
    {
        // Assumes every collider entering has an Inventory; others throw NullReferenceException.
        other.gameObject.GetComponent<Inventory>().AddItem(pickUpType, amount);
        Destroy(this.gameObject);
    }
}
