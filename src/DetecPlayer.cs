/*
 * Each frame casts a ray from PlayerChecker along its right direction, up to detectDistance and
 * against playerMask only, and exposes the result through pDetected.
 */
using UnityEngine;

public class DetecPlayer : MonoBehaviour
{
    //GENERAL VARIABLES
    public Transform PlayerChecker;
    [SerializeField]
    private float detectDistance;
    public LayerMask playerMask;
    public Transform player;
    private bool playerDetected;

    void Start()
    {
        playerDetected = false;
    }

    // Update is called once per frame
    void Update()
    {
        RaycastHit2D hit = Physics2D.Raycast(PlayerChecker.position, PlayerChecker.right, detectDistance, playerMask);
        // Becomes null when the ray misses, so player is only usable while pDetected is true.
        player = hit.transform;
        if (hit)
        {
            playerDetected = true;
        }
        else
        {
            playerDetected = false;
        }
    }

    public bool pDetected()
    {
        return playerDetected;
    }

}
