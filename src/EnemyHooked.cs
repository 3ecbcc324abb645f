/*
 * Holds a single hooked flag for an enemy. Start clears it, HookEnemy and UnhookEnemy set and
 * clear it, and isHooked reads it.
 */
using UnityEngine;

public class EnemyHooked : MonoBehaviour
{
    private bool Hooked;

    void Start()
    {
        Hooked = false;
    }
    
    public void HookEnemy()
    {
        Hooked = true;
    }

    public void UnhookEnemy()
    {
        Hooked = false;
    }

    public bool isHooked()
    {
        return Hooked;
    }


}
