/*
 * Controls a hook object that attaches to whatever its trigger touches. A plain surface freezes
 * the hook in place and records whether it touches the Wall or Ceiling layer. An Enemy- or
 * Object-tagged body is tied to the player through the player's DistanceJoint2D at the current
 * distance, and Update then keeps the hook at a fixed offset from that body. UnHook, called
 * directly or by the PlayerDeath event, releases the joint, restores physics and colliders, and
 * deactivates the hook.
 */
using UnityEngine;

public class WallHook : MonoBehaviour
{
    private bool Hooked = false;

    private bool HookedOnWall = false;
    private bool HookedOnCeiling = false;

    private bool ObjectHooked = false;
    private bool EnemyHooked = false;

    private float distance;
    
    /// <summary>
    /// Offset from the hook to the followed body, taken at the moment of hooking.
    /// </summary>
    private Vector2 positionToObject;
    private Rigidbody2D otherObject;
    private Transform otherT;

    /// <summary>
    /// The player's transform; its DistanceJoint2D ties the player to hooked bodies.
    /// </summary>
    [SerializeField] private Transform player;
    Rigidbody2D _rb;

    private void OnEnable() {
        PlayerDeath.PlayerDead += UnHook;
    }

    private void OnDisable() {
        PlayerDeath.PlayerDead -= UnHook;
    }

    private void OnTriggerEnter2D(Collider2D other) 
    {
        if (!Hooked)
        {
            // Any tag other than Object or Enemy counts as a surface. Enemy goes to the next
            // branch and Object to the last.
            if ((!other.gameObject.CompareTag("Object") || other.gameObject.CompareTag("Untagged")) && !other.gameObject.CompareTag("Enemy"))
            {
                // Both checks can be true at once, for example in a corner that touches a Wall and
                // a Ceiling.
                if (_rb.IsTouchingLayers(LayerMask.GetMask("Wall"))) {
                    HookedOnWall = true;
                }
                if (_rb.IsTouchingLayers(LayerMask.GetMask("Ceiling"))) {
                    HookedOnCeiling = true;
                }
                AudioManager.AudioInstance.Play("HookHit");
                // Freezing every constraint pins the hook where it struck.
                _rb.constraints = RigidbodyConstraints2D.FreezeAll;
            }
            else if(other.gameObject.CompareTag("Enemy")){
                otherT = other.transform;
                other.gameObject.transform.GetComponent<EnemyHooked>().HookEnemy();
                EnemyHooked = true;
                player.GetComponent<DistanceJoint2D>().connectedBody = other.GetComponent<Rigidbody2D>();
                // The joint length is the current planar gap: a player at (0,0) and an enemy at
                // (3,4) give 5, so the player swings at that radius.
                distance = Vector3.Magnitude(new Vector3(player.position.x - other.transform.position.x, player.position.y - other.transform.position.y, 0));
                player.GetComponent<DistanceJoint2D>().distance = Mathf.Abs(distance);
                player.GetComponent<DistanceJoint2D>().enabled = true;
                // Kinematic lets Update place the hook by position without physics pushing it
                // away.
                _rb.bodyType = RigidbodyType2D.Kinematic;
                otherObject = other.GetComponent<Rigidbody2D>();
                // Update subtracts this from the body's position each frame, which keeps the hook
                // at the same offset from it.
                positionToObject = otherObject.position - _rb.position;
            } else {
                player.GetComponent<DistanceJoint2D>().connectedBody = other.GetComponent<Rigidbody2D>();
                ObjectHooked = true;
                distance = Vector3.Magnitude(new Vector3(player.position.x - other.transform.position.x, player.position.y - other.transform.position.y, 0));
                player.GetComponent<DistanceJoint2D>().distance = Mathf.Abs(distance);
                player.GetComponent<DistanceJoint2D>().enabled = true;
                _rb.bodyType = RigidbodyType2D.Kinematic;
                otherObject = other.GetComponent<Rigidbody2D>();
                otherT = other.transform;
                positionToObject = otherObject.position - _rb.position;
                
            }
            Hooked = true;
            // Turning off both colliders stops further trigger hits until UnHook turns them back
            // on.
            transform.GetComponent<PolygonCollider2D>().enabled = false;
            transform.GetComponent<BoxCollider2D>().enabled = false;
        }
    }

    /// <summary>
    /// Turns on following from outside. Update then uses whatever otherObject and offset the last
    /// hook stored.
    /// </summary>
    public void ragging()
    {
        ObjectHooked = true;
    }

    private void Start()
    {
        // Caches the body and clears the hook state so the hook starts free.
        _rb = GetComponent<Rigidbody2D>();
        _rb.constraints = RigidbodyConstraints2D.None;
        Hooked = false;
        HookedOnWall = false;
        ObjectHooked = false;
    }

    private void Update()
    {
        // While following a body, the hook is moved to the stored offset each frame.
        if (ObjectHooked || EnemyHooked)
        {
            _rb.position = otherObject.position - positionToObject;

            if(EnemyHooked){
                // The hook lets go once the hooked enemy's own active flag is off.
                if(!otherT.gameObject.active){
                    UnHook();
                }
            }
        }

    }

    public bool IsHooked() 
    {
        return Hooked;
    }

    public bool IsWallHooked() {
        return HookedOnWall;
    }

    public bool IsCeilingHooked() {
        return HookedOnCeiling;
    }

    public void UnHook() 
    {
        // An inactive hook ignores the call, so a later PlayerDeath event after the hook was put
        // away does nothing.
        if (this.gameObject.activeInHierarchy)
        {
            // The loop runs backwards because SetParent(null) removes each child from the list
            // being walked.
            for (int i = this.transform.childCount - 1; i >= 0; i--)
            {
                Transform child = this.transform.GetChild(i);
                // Object-tagged children are detached so they are not deactivated along with the
                // hook.
                if (child.tag == "Object")
                {
                    child.SetParent(null);
                }
            }

            if (ObjectHooked)
            {
                player.GetComponent<DistanceJoint2D>().connectedBody = null;
            
                player.GetComponent<DistanceJoint2D>().enabled = false;
                _rb.bodyType = RigidbodyType2D.Dynamic;

            }

            if(EnemyHooked){
                EnemyHooked = false;
                // The enemy is told it is released before the player's joint is cleared.
                otherT.GetComponent<EnemyHooked>().UnhookEnemy();
                player.GetComponent<DistanceJoint2D>().connectedBody = null;
            
                player.GetComponent<DistanceJoint2D>().enabled = false;
                _rb.bodyType = RigidbodyType2D.Dynamic;
            }

            // Every flag is cleared and the body is unfrozen before deactivation, so the next
            // activation starts from the same free state Start set up.
            Hooked = false;
            HookedOnWall = false;
            HookedOnCeiling = false;
            ObjectHooked = false;
            _rb.constraints = RigidbodyConstraints2D.None;
            transform.GetComponent<PolygonCollider2D>().enabled = true;
            transform.GetComponent<BoxCollider2D>().enabled = true;
            // Once inactive, the hook gets no more Update or trigger calls until it is activated
            // again.
            this.gameObject.SetActive(false);
        }
        
    }

}
