/*
 * Right-click throws the hook toward the mouse cursor, or calls UnHook when the hook is already
 * hooked or the player is off the ground. A throw resets the hook to the player's position, clears
 * its velocity, activates it, turns it to face the cursor and pushes it along that facing with
 * LaunchForce. Nothing happens while the player is dead.
 */
using UnityEngine;

public class HookThrow : Throws
{
    Vector3 mouseP;
    PlayerDeath _dh;
    private void OnEnable()
    {
        GetComponent<InputSystemKeyboard>().RClick += Throw;
    }
    private void OnDisable()
    {
        GetComponent<InputSystemKeyboard>().RClick -= Throw;
    }

    void Start()
    {
        _rbHook = Hook.GetComponent<Rigidbody2D>();
        _wallHook = Hook.GetComponent<WallHook>();
        _dh = GetComponent<PlayerDeath>();
    }

    public override void Throw()
    {

        if (!_dh.isDead())
        {
            if (!_wallHook.IsHooked() && GetComponent<MovementPlayer>().Grounded())
            {
                AudioManager.AudioInstance.Play("Throw");
                mouseP = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                mouseP.z = 0;

                Hook.transform.position = new Vector2(gameObject.transform.position.x, gameObject.transform.position.y);
                // Clearing velocity first stops leftover motion from the previous throw from
                // adding to the new force.
                _rbHook.velocity = new Vector2(0, 0);
                Hook.SetActive(true);

                //hook rotation
                float angle = Mathf.Atan2(mouseP.y - transform.position.y, mouseP.x - transform.position.x) * Mathf.Rad2Deg;
                Hook.transform.rotation = Quaternion.Euler(0f, 0f, angle);
                _rbHook.AddForce(Hook.transform.right * LaunchForce);


            }
            else
            {
                // This branch also runs when the hook is not hooked but the player is airborne, so
                // UnHook is called in that case too.
                _wallHook.UnHook();
            }

        }

    }





}
