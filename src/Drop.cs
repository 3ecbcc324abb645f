/*
 * Spawns one copy of the serialized drop prefab at this object's position, with no rotation,
 * whenever DropItem is called.
 */
using UnityEngine;

public class Drop : MonoBehaviour
{
    [SerializeField] private Transform drop;
    private void OnEnable() {
        
    }
    private void OnDisable() {
        
    }

    public void DropItem()
    {
        Instantiate(drop, transform.position, Quaternion.identity);
    }
}
