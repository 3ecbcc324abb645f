/*
 * Marks the player dead when the sibling Health raises OnDeath. It sets the Dead animator trigger,
 * records the flag that movement, climbing and throwing read through isDead, and raises the static
 * PlayerDead event.
 */
using System;
using UnityEngine;

public class PlayerDeath : MonoBehaviour
{
    
    [SerializeField] private ParticleSystem explosion;
    [SerializeField] private float deadTimer;
    [SerializeField] private GameObject GameOver;
    private bool dead;

    Animator _anim;
    /// <summary>
    /// Starts with an empty delegate so that invoking it needs no null check when nobody is
    /// subscribed.
    /// </summary>
    public static event Action PlayerDead = delegate { };

    void Start()
    {
        _anim = GetComponentInChildren<Animator>();
        dead = false;
    }

    private void OnEnable()
    {
        GetComponent<Health>().OnDeath += Dead;
    }

    private void OnDisable()
    {
        GetComponent<Health>().OnDeath -= Dead;
    }

    public void Dead()
    {
        _anim.SetTrigger("Dead");
        dead = true;
        PlayerDead();
    }

    public bool isDead()
    {
        return dead;
    }

    
}
