/*
 * State-machine controller for a zombie enemy. FSM actions cast the controller they are given to
 * Zombie and read or write the public sensor, speed and flag fields here. External code sends a
 * transition through OnEventReceived, which stores the event and calls Update at once. Update
 * clears hasReceivedEvent right after base.Update, so the event is flagged during only that one
 * base.Update call.
 */
using FSM;
using UnityEngine;


public class Zombie : Controller
{
    public enum Event
    {
        gotoPatrol,
        gotoChase,
        gotoAttack,
        gotoHooked,
        gotoDead,
        reset,
    }
    //GENERAL VARIABLES
    public GameObject attackCollider;
    public ParticleSystem deadParticles;
    public Vector2 startPosition;
    // EXPLORING VARIABLES
    public LayerMask groundMask;
    public LayerMask playerMask;
    public LayerMask obstacleMask;
    public Transform groundCheckerL;
    public Transform groundCheckerR;

    public Transform EyesChecker;
    public Transform player;
    public bool playerDetected;
    public bool patrolling;
    public bool obstacleDetected;
    public bool attackFinished;
    /// <summary>
    /// Starts true, so the first base.Update sees a received event with receivedEvent at its
    /// default value, gotoPatrol.
    /// </summary>
    public bool hasReceivedEvent = true;
    public Event receivedEvent;
    public float changeTimer;
    public float patrolDistance;
    public float patrolVelocity;
    public float detectDistance;
    public float chaseVelocity;
    public float chaseDistance;
    public float attackDistance;
    public float turnTimer;

    public DetecPlayer _detect;

    public Drop _dp;

    public Rigidbody2D _rb;

    public EnemyHooked _hk;

    // Use this for initialization
    public override void Start()
    {
        // The components are cached first, so they are already set when base.Start runs.
        _rb = GetComponent<Rigidbody2D>();
        _detect = GetComponent<DetecPlayer>();
        _dp = GetComponent<Drop>();
        _hk = GetComponent<EnemyHooked>();
        base.Start();

    }

    // Update is called once per frame
    public override void Update()
    {
        base.Update();
        hasReceivedEvent = false;
    }

    public void OnEventReceived(Event e)
    {
        hasReceivedEvent = true;
        receivedEvent = e;
        // A synchronous Update. Afterwards hasReceivedEvent is false again, so the frame's regular
        // Update does not see this event.
        Update();
    }

    public float currentHP()
    {
        // Looks the Health component up on every call instead of caching it.
        var myhealth = transform.GetComponent<Health>();
        return myhealth.sendHP();
    }

    public bool isHooked()
    {
        var hook = transform.GetComponent<EnemyHooked>();
        return hook.isHooked();
    }

}
