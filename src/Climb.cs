using UnityEngine;

public class Climb : MonoBehaviour
{
    InputSystemKeyboard _input;
    Rigidbody2D _rb;
    Animator _anim;
    public float climbSpeed;
    public Transform wallChecker;
    public LayerMask wallMask, groundMask, ceilingMask;
    bool climbing;
    float originalGravity;
    bool rightChecker;
    bool leftChecker;
    public float wallCheckDistance;
    WallHook _wallH;
    [SerializeField] GameObject Hook;
    WallHook _wallHook;
    PlayerDeath _dh;
    // Start is called before the first frame update
    void Start()
    {
        _input = GetComponent<InputSystemKeyboard>();
        _rb = GetComponent<Rigidbody2D>();
        _anim = GetComponentInChildren<Animator>();
        _wallH = Hook.GetComponent<WallHook>();
        // Holds the same component as _wallH.
        _wallHook = Hook.GetComponent<WallHook>();
        _dh = GetComponent<PlayerDeath>();
        climbing = false;
        // Stored but unused: climbing exit below always sets gravity to 1.
        originalGravity = _rb.gravityScale;
    }

    void FixedUpdate()
    {
        if (!_dh.isDead()) {
            // Casts both sides every physics step; climbing needs a wall on either side within
            // wallCheckDistance.
            rightChecker = Physics2D.Raycast(wallChecker.position, Vector2.right, wallCheckDistance, wallMask);
            leftChecker = Physics2D.Raycast(wallChecker.position, -Vector2.right, wallCheckDistance, wallMask);

            
            //If the player moves towards the wall or the ceilind and the grapple is attached, it enters climb mode
            if ((leftChecker || rightChecker)&&(_wallH.IsWallHooked()) && (Mathf.Abs(Hook.transform.position.x - transform.position.x)) <= 0.1f || _wallH.IsCeilingHooked() && transform.position.x >= Hook.transform.position.x - 0.1f && transform.position.x <= Hook.transform.position.x + 0.1f)
            { 
                climbing = true;
                // Zero gravity stops the body from sliding down while climbing.
                _rb.gravityScale = 0;
                _anim.SetBool("Climbing", true);
                
            }
            else if (climbing) //If the player is climbing and the hook breaks, disables climb mode
            {
                climbing = false;
                _anim.SetBool("Climbing", false);
                _rb.gravityScale = 1;
                _wallHook.UnHook();
            }

            if (climbing) 
            {
                //Player movement while on climb

                if (Input.GetKey(KeyCode.W))
                {
                    _rb.velocity = new Vector2(_rb.velocity.x, climbSpeed);

                }
                else if (Input.GetKey(KeyCode.S))
                {
                    _rb.velocity = new Vector2(_rb.velocity.x, -climbSpeed);
                }
                else
                {
                    // With no key held the player hangs in place, horizontal speed included.
                    _rb.velocity = new Vector2(0, 0);
                }
                //On top of the ceiling, disables climb mode
                if ((climbing && !rightChecker && !leftChecker || wallChecker.position.y > Hook.transform.position.y) && !_wallH.IsCeilingHooked() || _wallH.IsCeilingHooked() && wallChecker.position.y > Hook.transform.position.y)
                {
                    ClimbMode();

                }

                //On top of the ground or a wall, goes up a little bit to be able to jump over the wall
                if ((Physics2D.Raycast(wallChecker.position, -Vector2.right, wallCheckDistance, groundMask)|| Physics2D.Raycast(wallChecker.position, Vector2.right, wallCheckDistance, groundMask))&&(rightChecker|| leftChecker))
                {
                    _rb.velocity = new Vector2(_rb.velocity.x, climbSpeed * 3);
                }
                else if ((Physics2D.Raycast(wallChecker.position, -Vector2.right, wallCheckDistance, groundMask) || Physics2D.Raycast(wallChecker.position, Vector2.right, wallCheckDistance, groundMask)) && (Physics2D.Raycast(wallChecker.position, -Vector2.right, wallCheckDistance, ceilingMask) || Physics2D.Raycast(wallChecker.position, Vector2.right, wallCheckDistance, ceilingMask)))
                {
                    _rb.velocity = new Vector2(_rb.velocity.x, climbSpeed * 3);
                }
            }
        }
        else
        {
            // Death runs ClimbMode every step, ending any climb and releasing the hook.
            ClimbMode(); 
        }
    }
    /// <summary>
    /// Enters climb on the same rules as FixedUpdate, otherwise leaves it unless ground is on the
    /// left of a living player.
    /// </summary>
    void ClimbMode()
    {
        //If climb mode is disabled and the player is next to a wall and the wall is hooked, enables climb mode
        if (!climbing)
        {
            if ((rightChecker || leftChecker))
            {
                //If the hook is attached to a wall and line is complete
                if (_wallH.IsWallHooked() && (Mathf.Abs(Hook.transform.position.x - transform.position.x)) <= 0.1f)
                {
                    climbing = true;
                    _anim.SetBool("Climbing", true);
                    _rb.gravityScale = 0;
                    _rb.velocity = new Vector2(0, 0);
                    // Return keeps the exit branch below from undoing the climb just set.
                    return;
                }
            }
        }

        //If the hook is attached to the ceiling if the climb mode is disables
        if (!climbing && _wallH.IsCeilingHooked() && transform.position.x >= Hook.transform.position.x - 0.1f && transform.position.x <= Hook.transform.position.x + 0.1f)
        {
            climbing = true;
            _anim.SetBool("Climbing", true);
            _rb.gravityScale = 0;
            _rb.velocity = new Vector2(0, 0);
            return;
        }

        //Disables climb mode and removes the hook
        if (climbing && (!Physics2D.Raycast(wallChecker.position, -Vector2.right, wallCheckDistance, groundMask) || _dh.isDead()))
        {
            climbing = false;
            _anim.SetBool("Climbing", false);
            _rb.gravityScale = 1;
            if (_wallH.IsCeilingHooked() || _wallH.IsWallHooked()) { _wallHook.UnHook(); }
        }
        
    }

    public bool IsClimbing()
    {
        return climbing;
    }
}
