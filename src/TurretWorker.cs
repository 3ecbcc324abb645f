/*
 * Passes a Shoot call on to the TurretWatching found on this object or one of its parents; Update
 * does nothing.
 */
using UnityEngine;

public class TurretWorker : MonoBehaviour
{
    void Shoot()
    {
        GetComponentInParent<TurretWatching>().Shoot();
    }

    void Update()
    {
    }
}
