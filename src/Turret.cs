/*
 * FSM controller for a turret whose public fields hold its parts and runtime state. Callers pass
 * an Event to OnEventReceived, which stores it and runs one controller update at once. Update
 * clears the flag after the base update, so the event is visible only during the update it
 * started.
 */
using UnityEngine;

public class Turret : FSM.Controller
{
    public enum Event
    {
        gotoWatching,
        gotoShooting,
        gotoDead,
        reset
    }

    public bool DetectedPlayer = false;
    public Transform ShootPoint;
    public Transform ShootPrefab;
    public Transform LaserBegining;
    public Transform LaserMid;
    public Transform LaserEnd;
    public GameObject objectivePlayer;
    public bool charging;
    public Animator _anim;
    public Vector3 targetPosition;
    public float shootDelay;
    public Transform pastShot;
    public Transform Shot;
    public Transform ogShot;
    /// <summary>
    /// It starts true, so the first frame's update sees receivedEvent at its default value,
    /// gotoWatching.
    /// </summary>
    public bool hasReceivedEvent = true;
    public Event receivedEvent;
    public Transform[] lasersCreated;
    public bool playerDead;
    public LayerMask endMask;

    public override void Start()
    {
        _anim = GetComponentInChildren<Animator>();
        base.Start();
    }

    public override void Update()
    {
        base.Update();
        // The flag is cleared after base.Update, so state logic can still read it during this
        // update.
        hasReceivedEvent = false;
    }

    public void OnEventReceived(Event e)
    {
        hasReceivedEvent = true;
        receivedEvent = e;
        this.Update();
    }
    
    /// <summary>
    /// Reads HP from a Health component on this object; without one, the call throws.
    /// </summary>
    public float currentHP(){
        return transform.GetComponent<Health>().sendHP();
    }

}
