/*
 * Base for hook throwers, holding the hook object, its physics body, its hook component and the
 * launch force.
 */
using UnityEngine;
using UnityEngine.UI;

public abstract class Throws : MonoBehaviour
{
   
    public float LaunchForce;
    public GameObject Hook;
    public Rigidbody2D _rbHook;
    public WallHook _wallHook;

    public abstract void Throw();

    void Start()
    {
        
    }
    
}
