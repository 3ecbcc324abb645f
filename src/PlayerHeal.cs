/*
 * On each E press, spends one health crystal to restore one hit point. This happens only when at
 * least one crystal is held and health is below its maximum; it also spawns the optional heal
 * particles and plays the Healing sound.
 */
using UnityEngine;

public class PlayerHeal : MonoBehaviour
{
    Health _hp;
    Inventory _inv;
    [SerializeField] private ParticleSystem healParticles;

    void Start()
    {
        _hp = GetComponent<Health>();
        _inv = GetComponent<Inventory>();
    }


    private void OnEnable()
    {
        GetComponent<InputSystemKeyboard>().ePresed += HealP;
    }
    private void OnDisable()
    {
        GetComponent<InputSystemKeyboard>().ePresed -= HealP;
    }

    void HealP()
    {
        if (_inv.hCrystals() > 0 && _hp.sendHP()<_hp.sendMax())
        {
            _hp.Heal(1);
            if (healParticles != null)
                Instantiate(healParticles, transform.position, Quaternion.identity);
            AudioManager.AudioInstance.Play("Healing");
            // Passing -1 to AddItem is how a crystal is removed.
            _inv.AddItem("crystal", -1);
        }
    }
}
