/*
 * Draws a row of slots, one per maximum HP, spaced by distance from start_point. Each slot is an
 * empty image with a full one at the same spot. UpdateAmount shows only the first amount full
 * images.
 */
using UnityEngine;

public class UpdateHealth : UI
{
    [SerializeField] private Transform start_point;
    [SerializeField] private GameObject empty, full;
    [SerializeField] private float distance;
    GameObject[] fullContainers;

    public void CreateContainers(int maxHP)
    {
        // Call this before UpdateAmount; until then fullContainers is null and UpdateAmount
        // throws.
        fullContainers = new GameObject[maxHP];
        Vector3 _pos = start_point.position;

        for (int i = 0; i < maxHP; i++)
        {
            GameObject newContainer = Instantiate(empty, _pos, Quaternion.identity);
            newContainer.transform.SetParent(this.gameObject.transform);
            // Only the full copy is stored and toggled, so hiding it leaves the empty one visible
            // underneath.
            newContainer = Instantiate(full, _pos, Quaternion.identity);
            newContainer.transform.SetParent(this.gameObject.transform);
            fullContainers[i] = newContainer;
            _pos.x += distance;
        }
        UpdateAmount();
    }



    public override void UpdateAmount()
    {

        // For example, 5 slots with amount 3 hide indices 3 and 4 and show 2, 1 and 0. amount must
        // stay between 0 and the slot count, because the second loop starts at amount - 1.
        for (int i = amount; i < fullContainers.Length; i++)
        {
            fullContainers[i].SetActive(false);
        }

        for (int i = amount-1; i >= 0; i--)
        {
            if(fullContainers[i] != null){
                fullContainers[i].SetActive(true);
            }
        }
        
    }
}
