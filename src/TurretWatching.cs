/*
 * Runs a turret's aiming and laser fire directly. While the player stays in the trigger, a
 * coroutine repeats every shootDelay seconds: it removes the previous laser, stores the player's
 * position and starts the charging animation. Shoot, forwarded by TurretWorker, then builds a
 * laser chain toward that stored point and ends the charge. Leaving the trigger stops the loop and
 * removes the laser. The static PlayerDeath event stops any new aiming.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TurretWatching : MonoBehaviour
{
    private bool DetectedPlayer;
    [SerializeField]
    private Transform ShootPoint;
    [SerializeField]
    private Transform ShootPrefab;
    [SerializeField]
    private Transform LaserBegining;
    [SerializeField]
    private Transform LaserMid;
    [SerializeField]
    private Transform LaserEnd;
    private GameObject objectivePlayer;
    private bool charging;
    private Animator _anim;
    private Vector3 targetPosition;
    /// <summary>
    /// Seconds between targeting cycles.
    /// </summary>
    public float shootDelay;
    /// <summary>
    /// pastShot is the current tip the next piece attaches to. ogShot stays the root of the chain,
    /// and Shot is the piece just created.
    /// </summary>
    private Transform pastShot;
    private Transform Shot;
    private Transform ogShot;
    private Transform[] lasersCreated;
    private bool playerDead;
    public LayerMask endMask;
    private void OnEnable() {
        // Subscribing only while enabled means a disabled turret ignores player death, and the
        // static event drops this instance.
        PlayerDeath.PlayerDead += Stop;
    }

    private void OnDisable() {
        PlayerDeath.PlayerDead -= Stop;
    }

    private void Stop() {
        // This only blocks new aiming; the loop keeps running, and a charge already started can
        // still fire.
        playerDead = true;
    }

    private void Start() {
        DetectedPlayer = false;
        _anim = GetComponentInChildren<Animator>();
        playerDead = false;
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Player" && this.gameObject.activeInHierarchy)
        {
            objectivePlayer = other.gameObject;
            DetectedPlayer = true;
            
            StartCoroutine(GetTarget());
        }

    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.tag == "Player")
        {
            charging = false;
            _anim.SetBool("Charging", false);
            DetectedPlayer = false;
            // Ends the targeting loop, so a quick return starts the only one.
            StopAllCoroutines();
            // A set pastShot shows a laser was fired. Destroying the root ogShot also removes
            // every segment parented under it.
            if (pastShot != null)
            {
                Destroy(ogShot.gameObject);
            }
        }
    }

    /// <summary>
    /// One targeting cycle that reschedules itself. It aims only when not already charging, waits
    /// shootDelay, and then starts a new copy while the player is still detected and the turret is
    /// active.
    /// </summary>
    private IEnumerator GetTarget()
    {
        if (!charging)
        {
            if (pastShot != null)
            {
                Destroy(ogShot.gameObject);
            }

            if(!playerDead){
                // The target is fixed here, so the player's later movement does not steer the
                // coming shot.
                targetPosition = objectivePlayer.transform.position;
                charging = true;
                _anim.SetBool("Charging", true);
            }
        }

        // For example, with shootDelay 2 a player who stays in range is aimed at again about every
        // 2 seconds, once each shot has reset charging.
        yield return new WaitForSeconds(shootDelay);

        if (DetectedPlayer && this.gameObject.activeInHierarchy)
        {
            StartCoroutine(GetTarget());
        }
        else
        {
            StopCoroutine(GetTarget());
        }
    }

    /// <summary>
    /// Builds a laser from one beginning piece, up to three middle pieces and one end piece, all
    /// rotated toward targetPosition. Each piece is parented to the previous one and set one
    /// LaserMid sprite width further along its local x.
    /// </summary>
    public void Shoot()
    {

        // Angle in degrees from the shoot point to the target. A target straight above gives 90,
        // so each piece's right axis points at it.
        float angle = Mathf.Atan2(targetPosition.y - ShootPoint.position.y, targetPosition.x - ShootPoint.position.x) * Mathf.Rad2Deg;
        for (int i = 0; i < 5; i++)
        {
            if (i == 0)
            {
                _anim.SetBool("Charging", false);
                charging = false;
                Shot = Instantiate(LaserBegining, ShootPoint.position, Quaternion.Euler(0, 0, angle));
                pastShot = Shot;
                ogShot = Shot;
            }
            else if ( !Physics2D.Raycast(pastShot.GetChild(0).transform.position, pastShot.transform.right, 0.65f, endMask) && i < 4)
            {

                // Reached while i is below 4 and a 0.65-unit ray along the tip's right axis, cast
                // from its first child, hits nothing in endMask. The spawn position is replaced by
                // the local offset after parenting.
                Shot = Instantiate(LaserMid, transform.position, Quaternion.Euler(0, 0, angle));
                Shot.SetParent(pastShot);
                Shot.localPosition = new Vector3(LaserMid.GetComponent<SpriteRenderer>().bounds.size.x, 0, 0);
                pastShot = Shot;
            }
            else
            {
                // A blocked ray, or the fourth step, places the end piece one width past the tip.
                // Setting i to 5 ends the loop.
                Shot = Instantiate(LaserEnd, ShootPoint.position, Quaternion.Euler(0, 0, angle));
                Shot.SetParent(pastShot);
                Shot.localPosition = new Vector3(LaserMid.GetComponent<SpriteRenderer>().bounds.size.x, 0, 0);
                i = 5;
            }


        }

    }
}
