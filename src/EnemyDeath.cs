/*
 * While enabled, listens for this object's Health death event; on death it sets the dead flag,
 * spawns the optional explosion effect here and destroys the whole object.
 */
using UnityEngine;

public class EnemyDeath : MonoBehaviour
{
    [SerializeField] private ParticleSystem explosion;

    private bool dead;
    private void Start() {
        dead = false;
    }
    public event System.Action PlayerRespawn = delegate { };

    private void OnEnable() {
        // Needs a Health component on the same object; without one, GetComponent yields null and
        // subscribing throws.
        GetComponent<Health>().OnDeath += Dead;
    }
    private void OnDisable() {
        GetComponent<Health>().OnDeath -= Dead;
    }

    public void Dead()
    {
        dead = true;
        if (explosion != null)
        {
            // The explosion is a separate instance, so it outlives the Destroy call below.
            Instantiate(explosion, transform.position, Quaternion.identity);
        }
        
        Destroy(gameObject);
    }

    public bool isDead()
    {
        return dead;
    }
}
