/*
 * Drives enemies frame by frame through the host and checks their visible results: the zombie's
 * patrol, chase, attack and return, with its animator flags and hit box, and its death and item
 * drop. It also covers the turret's charge and a laser that a wall on the Wall layer cuts short,
 * the FSM Controller's order of transitions and actions, and removal of an enemy with EnemyDeath.
 * Animation events and trigger contacts are sent with SendMessage where an animation or the
 * physics would send them, and small Decision and Action classes defined here give fixed answers
 * or log lines.
 */
using System.Collections.Generic;
using FSM;
using UnityEngine;
using Xunit;

public class EnemyTests : GameTest
{
    [Fact]
    public void TheZombiePatrolsChasesAttacksAndGoesBack()
    {
        NewGame();
        Transform zombie = Scenes.Zombie.transform, player = Scenes.Player.transform;
        Assert.Equal("Patrol", ZombieState);
        Assert.True(Anim(Scenes.ZombieSprite).GetBool("Watching"));
        Host.Frame(55);
        Assert.NotEqual(0, zombie.rotation.y);

        player.position = new Vector3(10, 1);
        Host.Frame(2);
        Assert.Equal("Chase", ZombieState);
        Assert.True(Anim(Scenes.ZombieSprite).GetBool("Chasing") && !Anim(Scenes.ZombieSprite).GetBool("Watching"));
        Assert.Equal(-2, Body(Scenes.Zombie).velocity.x);

        player.position = new Vector3(13, 1);
        Host.Frame();
        Assert.Equal("Attack", ZombieState);
        Assert.True(Anim(Scenes.ZombieSprite).GetBool("Attack"));
        Assert.Equal(0, Body(Scenes.Zombie).velocity.x);
        // Sent by hand where the attack animation would send it.
        Scenes.ZombieSprite.SendMessage("AttackEnable");
        Assert.True(Scenes.ZombieHitBox.activeSelf);
        Assert.Equal(0, Scenes.ZombieHitBox.transform.localPosition.y);
        Scenes.Touch(Scenes.ZombieHitBox, Scenes.Player);
        Assert.Equal(4, HP(Scenes.Player).sendHP());
        // Moving the player during the attack keeps the Attack state until AttackDisable arrives,
        // and only the frame after it brings Chase.
        player.position = new Vector3(11, 1);
        Host.Frame();
        Assert.Equal("Attack", ZombieState);
        Scenes.ZombieSprite.SendMessage("AttackDisable");
        Host.Frame();
        Assert.Equal("Chase", ZombieState);
        Assert.False(Scenes.ZombieHitBox.activeSelf);

        player.position = new Vector3(0, 1);
        Host.Frame();
        Assert.Equal("Patrol", ZombieState);
    }

    [Fact]
    public void TheZombieDiesAtZeroHPOutOfTheWayAndDropsItsItem()
    {
        NewGame();
        Object.Destroy(Scenes.Crystal);
        HP(Scenes.Zombie).LooseHP(3);
        Host.Frame(3);
        Assert.Equal("Dead", ZombieState);
        Assert.True(Anim(Scenes.ZombieSprite).GetBool("Death"));
        Assert.Equal(18, Scenes.Zombie.layer);
        Assert.False(Scenes.ZombieHitBox.activeSelf);
        Assert.NotNull(Object.FindObjectOfType<ParticleSystem>());
        Assert.Equal(Scenes.Zombie.transform.position, Object.FindObjectOfType<Pickable>().transform.position);
    }

    /// <summary>
    /// Builds the laser parts under a parent from Scenes.Sleep: the first two each get a Tip child
    /// 0.5 along x, the middle one gets 1 by 1 sprite bounds, and the end one deals 1 damage. Then
    /// it makes a turret at (5, 1) whose end mask comes from the Wall layer and runs one frame
    /// after waking everything.
    /// </summary>
    static (GameObject turret, GameObject sprite) Turret()
    {
        GameObject prefabs = Scenes.Sleep(Scenes.Make("Prefabs"));
        GameObject begin = Scenes.Make("LaserBegining", parent: prefabs), mid = Scenes.Make("LaserMid", parent: prefabs), end = Scenes.Make("LaserEnd", parent: prefabs);
        Scenes.Make("Tip", 0.5f, 0, begin);
        Scenes.Make("Tip", 0.5f, 0, mid);
        Scenes.Add<SpriteRenderer>(mid, "bounds", new Bounds(Vector3.zero, new Vector3(1, 1)));
        Scenes.Add<DealDamage>(end, "damage", 1);
        GameObject turret = Scenes.Make("Turret", 5, 1), sprite = Scenes.Make("TurretSprite", 5, 1, turret);
        Scenes.Add<Animator>(sprite);
        Scenes.Add<TurretWorker>(sprite);
        Scenes.Add<TurretWatching>(turret, "ShootPoint", turret.transform, "LaserBegining", begin.transform, "LaserMid", mid.transform,
            "LaserEnd", end.transform, "shootDelay", 1f, "endMask", (LayerMask)LayerMask.GetMask("Wall"));
        Scenes.Wake();
        Host.Frame();
        return (turret, sprite);
    }

    /// <summary>
    /// Enters the player into the turret's trigger, which must start charging, and moves the player
    /// to (-3, 3) before the Shoot event. Returns the x of the laser end, taken as the first
    /// DealDamage that FindObjectOfType finds.
    /// </summary>
    static float Fire(GameObject turret, GameObject sprite)
    {
        turret.SendMessage("OnTriggerEnter2D", Scenes.Player.GetComponent<Collider2D>());
        Assert.True(Anim(sprite).GetBool("Charging"));
        Scenes.Player.transform.position = new Vector3(-3, 3);
        sprite.SendMessage("Shoot");
        Assert.False(Anim(sprite).GetBool("Charging"));
        return Object.FindObjectOfType<DealDamage>().transform.position.x;
    }

    [Fact]
    public void TheTurretAimsChargesFiresALaserToAWallAndRemovesIt()
    {
        NewGame();
        var (turret, sprite) = Turret();
        // With no wall, the end lands at x 1, checked to 3 decimal places.
        Assert.Equal(1, Fire(turret, sprite), 3);
        Host.Frame(25);
        turret.SendMessage("OnTriggerExit2D", Scenes.Player.GetComponent<Collider2D>());
        Host.Frame();
        Assert.Null(Object.FindObjectOfType<DealDamage>());
        Fire(turret, sprite);
        Host.Frame(30);
        Assert.False(Anim(sprite).GetBool("Charging"));
        turret.SendMessage("OnTriggerExit2D", Scenes.Player.GetComponent<Collider2D>());
        Host.Frame();

        Scenes.Box("Wall", 3.5f, 1, 1, 2, "Wall");
        Scenes.Wake();
        Scenes.Player.transform.position = new Vector3(0, 1);
        // The wall at x 3.5 stands between the turret at x 5 and the player at x 0, and the
        // expected end at x 4 is one unit from the turret.
        Assert.Equal(4, Fire(turret, sprite), 3);
        turret.SendMessage("OnTriggerExit2D", Scenes.Player.GetComponent<Collider2D>());
        // After the player loses 5 HP, a new trigger enter no longer starts charging.
        HP(Scenes.Player).LooseHP(5);
        Host.Frame();
        turret.SendMessage("OnTriggerEnter2D", Scenes.Player.GetComponent<Collider2D>());
        Assert.False(Anim(sprite).GetBool("Charging"));
    }

    class OnShootingEvent : Decision
    {
        /// <summary>
        /// global:: names the Turret type, because in an expression the simple name Turret inside
        /// this class finds the static method Turret().
        /// </summary>
        public override bool Decide(Controller controller) =>
            ((Turret)controller).hasReceivedEvent && ((Turret)controller).receivedEvent == global::Turret.Event.gotoShooting;
    }

    [Fact]
    public void TheTurretControllerReactsToAnEventAtOnceAndReadsItsHP()
    {
        State watching = ScriptableObject.CreateInstance<State>(), shooting = ScriptableObject.CreateInstance<State>();
        watching.transitions = new[] { new Transition { decision = ScriptableObject.CreateInstance<OnShootingEvent>(), trueState = shooting } };
        GameObject o = Scenes.Make("Turret");
        Scenes.Add<Health>(o, "maxHP", 2);
        Turret turret = Scenes.Add<Turret>(o, "currentState", watching);
        Scenes.Wake();
        Host.Frame(2);
        Assert.Same(watching, turret.currentState);
        // The event is handled inside OnEventReceived itself: the state changes with no frame run,
        // and the event flag is cleared.
        turret.OnEventReceived(global::Turret.Event.gotoShooting);
        Assert.Same(shooting, turret.currentState);
        Assert.False(turret.hasReceivedEvent);
        Assert.Equal(2, turret.currentHP());
    }

    class Log : Action
    {
        /// <summary>
        /// Static, so every Log instance writes to one list shared across tests; the test that
        /// reads it clears it first.
        /// </summary>
        public static List<string> lines = new List<string>();
        public string line;
        public override void Act(Controller controller) => lines.Add(line);
    }

    class Fixed : Decision
    {
        public bool value;
        public override bool Decide(Controller controller) => value;
    }

    static State State(string name)
    {
        State state = ScriptableObject.CreateInstance<State>();
        state.enterActions = new Action[] { new Log { line = "enter " + name } };
        state.updateActions = new Action[] { new Log { line = "update " + name } };
        state.exitActions = new Action[] { new Log { line = "exit " + name } };
        return state;
    }

    static Transition Go(bool value, State trueState, State falseState) =>
        new Transition { decision = new Fixed { value = value }, trueState = trueState, falseState = falseState };

    [Fact]
    public void TransitionsAreCheckedInOrderStayOnNoneOrTheSameAndExitBeforeEnter()
    {
        State a = State("a"), b = State("b"), c = State("c");
        // Trace: the first transition leads back to a and the second to null, and the test expects
        // neither to move; the third, false, goes to b, so the fourth is never reached. The
        // expected log shows that a's update runs before its transitions and that exit a comes
        // before enter b.
        a.transitions = new[] { Go(true, a, c), Go(false, c, null), Go(false, c, b), Go(true, c, c) };
        Controller controller = Scenes.Add<Controller>(Scenes.Make("FSM"), "currentState", a);
        Log.lines.Clear();
        Scenes.Wake();
        Host.Frame();
        Assert.Same(b, controller.currentState);
        Assert.Equal(new[] { "enter a", "update a", "exit a", "enter b" }, Log.lines);
    }

    [Fact]
    public void AnEnemyWithEnemyDeathExplodesAndIsRemovedAtZeroHP()
    {
        GameObject explosion = Scenes.Make("Explosion", parent: Scenes.Sleep(Scenes.Make("Prefabs")));
        GameObject bat = Scenes.Make("Bat");
        Scenes.Add<Health>(bat, "maxHP", 2);
        EnemyDeath death = Scenes.Add<EnemyDeath>(bat, "explosion", Scenes.Add<ParticleSystem>(explosion));
        Scenes.Wake();
        Host.Frame();
        HP(bat).LooseHP(1);
        Host.Frame();
        // After one of its two HP is lost, the bat is still there and not dead.
        Assert.True(bat != null && !death.isDead());
        HP(bat).LooseHP(1);
        Assert.True(death.isDead());
        Assert.NotNull(Object.FindObjectOfType<ParticleSystem>());
        Host.Frame();
        // Compares with null through the Object operator, which counts a destroyed object as null;
        // the removal shows only after the next frame.
        Assert.True(bat == null);
    }
}
