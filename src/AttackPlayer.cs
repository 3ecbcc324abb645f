/*
 * Triggers the child Animator's "Attack" parameter whenever the sibling InputSystemKeyboard raises
 * lClick; the handler is attached while enabled and detached when disabled.
 */
using UnityEngine;

public class AttackPlayer : MonoBehaviour
{
    Animator _anim;
    AudioSource _audio;

    private void OnEnable()
    {
        GetComponent<InputSystemKeyboard>().lClick += Attack;
    }
    private void OnDisable()
    {
        GetComponent<InputSystemKeyboard>().lClick -= Attack;
    }

    void Start()
    {
        _anim = GetComponentInChildren<Animator>();
    }

    void Attack()
    {
        _anim.SetTrigger("Attack");
    }

}
