/*
 * Q throws the hook straight up from the player, or calls UnHook when the hook is already hooked,
 * and does nothing while the player is dead. Unlike the mouse throw, it does not require the
 * player to be grounded.
 */
using UnityEngine;

public class VerticalThrow : Throws
{
    PlayerDeath _dh;

    private void OnEnable()
    {
        GetComponent<InputSystemKeyboard>().qPresed += Throw;
    }
    private void OnDisable()
    {
        GetComponent<InputSystemKeyboard>().qPresed -= Throw;
    }

    void Start()
    {
        _rbHook = Hook.GetComponent<Rigidbody2D>();
        _wallHook = Hook.GetComponent<WallHook>();
        _dh = GetComponent<PlayerDeath>();
    }
    public override void Throw()
    {
        if (!_dh.isDead()) {
            if (!_wallHook.IsHooked())
            {
                AudioManager.AudioInstance.Play("Throw");
                Hook.transform.position = new Vector2(gameObject.transform.position.x, gameObject.transform.position.y);
                // Resetting velocity keeps earlier motion from adding to this throw.
                _rbHook.velocity = new Vector2(0, 0);
                Hook.SetActive(true);
                Hook.transform.rotation = Quaternion.Euler(0f, 0f, 90f);
                // Force goes along the player's up axis, not along the hook's facing; the
                // 90-degree roll only orients the hook.
                _rbHook.AddForce(transform.up * LaunchForce);

            }
            else
            {
                _wallHook.UnHook();
            }
        }
    }
}
