/*
 * Passes damage on to the Health of a separately assigned transform, so this hitbox can hurt a
 * different object.
 */
using UnityEngine;

public class ReceiveDamage : MonoBehaviour
{
    [SerializeField] private Transform _hp;

    public void SendDamage(int dmg)
    {
        _hp.GetComponent<Health>().LooseHP(dmg);
    }
}
