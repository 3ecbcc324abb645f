/*
 * Drives the player's walking, facing, crouching and jumping on a Rigidbody2D. Start moves the
 * player to the checkpoint indexed by SimpleDB's current checkpoint. FixedUpdate then sets
 * horizontal speed from the input axis, flips the transform by yaw, and swaps between two
 * colliders for crouching, which halves speed. Movement stops while dead or during a cinematic.
 * Jumps come from the wPresed event and need ground below, no crouch and no climb.
 */
using UnityEngine;

public class MovementPlayer : MonoBehaviour
{
    [SerializeField] public Transform[] checkpoints;
    InputSystemKeyboard _input;
    Rigidbody2D _rb;
    SpriteRenderer _sp;
    Climb _climb;
    PlayerDeath _dh;

    public float velocity;
    float currentVelocity;
    Animator _anim;

    public float jumpspeed;
    float currentJumpspeed;
    public Transform GroundChecker;
    public Transform wallChecker;
    public float height;
    public LayerMask groundMask;
    public LayerMask uncrouchMask;
    public Collider2D[] Colliders;
    private bool crouching;
    public float heightUncrouch;
    
    


    private void OnEnable()
    {
        GetComponent<InputSystemKeyboard>().wPresed += Jump;
    }
    private void OnDisable()
    {
        GetComponent<InputSystemKeyboard>().wPresed -= Jump;
    }

    void Start()
    {
        // Throws if the stored checkpoint index is outside the checkpoints array.
        transform.position = checkpoints[SimpleDB.DBinstance.currentCheckpoint].position;
        _input = GetComponent<InputSystemKeyboard>();
        _rb = GetComponent<Rigidbody2D>();
        _sp = GetComponentInChildren<SpriteRenderer>();
        _anim = GetComponentInChildren<Animator>();
        _climb = GetComponent<Climb>();
        currentVelocity = velocity;
        currentJumpspeed = jumpspeed;
        crouching = false;
        _dh = GetComponent<PlayerDeath>();
    }
    void FixedUpdate()
    {
        if (!_dh.isDead() && !CinematicsManager.IsCinematicModeOn()) {
            //basic movement + flip the sprite
            _rb.velocity = new Vector3(_input.hor * currentVelocity, _rb.velocity.y);
            if (_input.hor > 0)
            {
                transform.rotation = Quaternion.Euler(0, 0, 0);
                
            }
            else if (_input.hor < 0)
            {
                // A 180-degree yaw mirrors the sprite and also turns the child checkers to face
                // left.
                transform.rotation = Quaternion.Euler(0, 180, 0);
                
            }

            //animation run
            if (_input.hor != 0 && !_climb.IsClimbing())
            {
                _anim.SetBool("Run", true);

            }
            else
            {
                _anim.SetBool("Run", false);

            }
            //animation and speed cro
            if (Input.GetKey(KeyCode.C))
            {
                // Colliders[0] is the standing shape and Colliders[1] the crouched one, so at
                // least two entries are required.
                Colliders[0].enabled = false;
                Colliders[1].enabled = true;

                currentVelocity = velocity / 2;
                _anim.SetBool("Crouching", true);
                crouching = true;
            }
            else
            {
                // Standing back up waits until an upward ray of length heightUncrouch from the
                // ground checker finds nothing in uncrouchMask. Releasing C under a low ceiling
                // therefore keeps the crouch.
                if (!Physics2D.Raycast(GroundChecker.position, Vector2.up, heightUncrouch, uncrouchMask) && crouching)
                {
                    Colliders[0].enabled = true;
                    Colliders[1].enabled = false;
                    currentVelocity = velocity;
                    _anim.SetBool("Crouching", false);
                    crouching = false;
                }
            }
        }
        else if (CinematicsManager.IsCinematicModeOn())
        {
            // During a cinematic, velocity is left as it is and only the run animation is stopped.
            _anim.SetBool("Run", false);
        }
        
        
    }
    private void Jump()
    {
        //jumping not implemented in other cases
        if (Physics2D.Raycast(GroundChecker.position, - Vector2.up, height, groundMask) && !crouching && !_climb.IsClimbing())
        {
            // Only vertical speed is set, which keeps horizontal momentum.
            _rb.velocity = new Vector2(_rb.velocity.x, currentJumpspeed);
        }
    }

    public bool Grounded()
    {
        return Physics2D.Raycast(GroundChecker.position, -Vector2.up, height, groundMask);
    }

    public float getVelocity()
    {
        // Returns the configured walking speed, not the crouch-reduced current speed.
        return velocity;
    }
}
