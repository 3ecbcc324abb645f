/*
 * Builds each scene in code when SceneManager reports it loaded. Start must run before the first
 * LoadScene because it hooks that event. Build first adds the objects every scene shares, then the
 * objects of the named scene, then calls Wake. Make and Box create the objects, and Add attaches
 * components, setting their serialized fields by reflection through Set. Root objects stay
 * inactive in roots until Wake, so no script runs before every object and field of the scene
 * exists. The public statics expose key objects to the host, and Press, Touch, FullHearts and
 * ZombieState drive and read the game between frames.
 */
using System.Collections.Generic;
using FSM;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The host's part: builds "Presentation", "MainMenu" and "MainGame" in code when they load, as
/// the editor would have saved them, with blank placeholders for the art.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// These are reassigned only when a scene that makes them is built, so after another scene
    /// loads they still hold the earlier scene's objects.
    /// </summary>
    public static MainMenu Menu;
    public static Options Options;
    public static GameObject Player, Sprite, Sword, Hook, Zombie, ZombieSprite, ZombieHitBox;
    public static GameObject Crystal, Spikes, CheckPoint, Hearts, Counter, GameOver, Wall;
    public static PauseMenu Pause;
    public static AudioManager Audio;
    public static GameManager Manager;
    public static GameObject PausePanel;
    /// <summary>
    /// Inactive root objects waiting for Wake. Sleep takes an object out so that Wake leaves it
    /// off.
    /// </summary>
    static List<GameObject> roots = new List<GameObject>();

    /// <summary>Starts from an empty scene, with the scenes built as they load.</summary>
    public static void Start()
    {
        Host.Reset();
        // These statics are not touched by Host.Reset, so a new run clears them here.
        PauseMenu.gamePaused = false;
        EndGame.onCredits = false;
        // Host.Reset has already cleared sceneLoaded, so calling Start again leaves exactly one
        // builder attached.
        SceneManager.sceneLoaded += (scene, mode) => Build(scene.name);
    }

    /// <summary>Sets a field as the Inspector would, private ones included.</summary>
    public static T Set<T>(T target, string field, object value)
    {
        // Walks up the base types because GetField with NonPublic does not return private fields
        // declared on a base class.
        for (System.Type t = target.GetType(); t != null; t = t.BaseType)
        {
            var f = t.GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
            if (f != null) { f.SetValue(target, value); return target; }
        }
        // A misspelled field name fails here, at build time, instead of leaving the field unset.
        throw new System.MissingFieldException(target.GetType().Name, field);
    }

    /// <summary>A component with its serialized fields: name, value, name, value...</summary>
    public static T Add<T>(GameObject o, params object[] fields) where T : Component
    {
        T c = o.AddComponent<T>();
        // Arguments are read in pairs. For example, ("pickUpType", "crystal", "amount", 1) sets
        // two fields, and an odd count throws on fields[i + 1].
        for (int i = 0; i < fields.Length; i += 2) Set(c, (string)fields[i], fields[i + 1]);
        return c;
    }

    /// <summary>An object of the scene; roots stay inactive until the whole scene is wired.</summary>
    public static GameObject Make(string name, float x = 0, float y = 0, GameObject parent = null, string layer = null, string tag = "Untagged")
    {
        var o = new GameObject(name) { tag = tag };
        // With no layer given, the object keeps the default layer.
        if (layer != null) o.layer = LayerMask.NameToLayer(layer);
        // Parentless objects become inactive roots, while children inherit their root's inactivity
        // without being listed.
        if (parent == null) { o.SetActive(false); roots.Add(o); }
        else o.transform.SetParent(parent.transform);
        // Set after parenting, as world coordinates, so children get absolute positions:
        // BuildZombie passes the zombie's x again for each child.
        o.transform.position = new Vector3(x, y);
        return o;
    }

    public static GameObject Box(string name, float x, float y, float w, float h, string layer = null, GameObject parent = null, string tag = "Untagged")
    {
        GameObject o = Make(name, x, y, parent, layer, tag);
        Add<BoxCollider2D>(o, "size", new Vector2(w, h));
        return o;
    }

    /// <summary>An object saved inactive in the scene.</summary>
    public static GameObject Sleep(GameObject o)
    {
        // A root only needs to leave the list, since it is already inactive. A child has to be
        // switched off itself.
        if (!roots.Remove(o)) o.SetActive(false);
        return o;
    }

    /// <summary>Activates the roots made so far, as a loaded scene wakes up.</summary>
    public static void Wake()
    {
        // Walks a copy, so the list can change while the objects wake.
        foreach (GameObject o in roots.ToArray()) o.SetActive(true);
        roots.Clear();
    }

    /// <summary>A key or mouse button pressed for one frame.</summary>
    public static void Press(KeyCode key)
    {
        Input.SetKey(key, true);
        // The key counts as down only during this one frame, because Host.Frame ends by clearing
        // the keys pressed in it.
        Host.Frame();
        Input.SetKey(key, false);
    }

    /// <summary>A contact, as the physics would report it to both objects.</summary>
    public static void Touch(GameObject a, GameObject b)
    {
        // Each side gets the other's collider, as a physics contact reports to both objects.
        a.SendMessage("OnTriggerEnter2D", b.GetComponent<Collider2D>());
        b.SendMessage("OnTriggerEnter2D", a.GetComponent<Collider2D>());
    }

    /// <summary>The full hearts shown on top of the empty ones.</summary>
    public static int FullHearts()
    {
        int shown = 0;
        for (int i = 0; i < Hearts.transform.childCount; i++)
        {
            GameObject heart = Hearts.transform.GetChild(i).gameObject;
            // Counts only clones named after the HeartFull template that are switched on
            // themselves. Empty hearts and hidden full hearts are skipped.
            if (heart.name == "HeartFull(Clone)" && heart.activeSelf) shown++;
        }
        return shown;
    }

    /// <summary>
    /// Gives "-" before any MainGame has been built.
    /// </summary>
    public static string ZombieState() => Zombie != null ? Zombie.GetComponent<Zombie>().currentState.name : "-";

    public static Sound Sound(string name, bool loop = false) =>
        new Sound { name = name, clip = new AudioClip(), volume = 0.8f, pitch = 1, loop = loop };

    static void Build(string scene)
    {
        // Every scene gets the camera, database, audio and manager objects before its own ones.
        Add<Camera>(Make("Main Camera", tag: "MainCamera"));
        Add<SimpleDB>(Make("SimpleDB"));
        // Each sound gets a blank clip, volume 0.8 and pitch 1, and only Theme loops.
        Audio = Add<AudioManager>(Make("AudioManager"), "sounds", new[] { Sound("Theme", true), Sound("Sword"), Sound("Healing"), Sound("Throw"), Sound("HookHit") });
        Manager = Add<GameManager>(Make("GameManager"));
        if (scene == "Presentation") Add<Presentation>(Make("Title"));
        if (scene == "MainMenu") BuildMainMenu();
        if (scene == "MainGame") BuildMainGame();
        Wake();
    }

    static GameObject OptionsPanel(GameObject parent)
    {
        GameObject panel = Make("Options", parent: parent);
        Options = Add<Options>(panel, "volumeSlider", Add<Slider>(Make("Volume", parent: panel)), "volumeMute", Add<Toggle>(Make("Mute", parent: panel)));
        return panel;
    }

    static void BuildMainMenu()
    {
        GameObject canvas = Make("Canvas");
        Add<Canvas>(canvas);
        // A child, so Sleep switches it off directly and the panel starts hidden.
        GameObject newGame = Sleep(Make("NewGamePanel", parent: canvas));
        // The MainMenu component sits on the canvas and is given its three panels.
        Menu = Add<MainMenu>(canvas, "mainMenu", Make("MainPanel", parent: canvas), "optionsMenu", OptionsPanel(canvas), "newGame", newGame);
    }

    static void BuildMainGame()
    {
        // Prefabs stays out of roots, so Wake never activates it. The scripts on the templates
        // beneath it therefore never start, and the templates only serve as things to copy.
        GameObject prefabs = Sleep(Make("Prefabs"));
        GameObject heartEmpty = Make("HeartEmpty", parent: prefabs), heartFull = Make("HeartFull", parent: prefabs);
        GameObject drop = Box("Crystal", 0, 0, 0.5f, 0.5f, parent: prefabs);
        Add<Pickable>(drop, "pickUpType", "crystal", "amount", 1);
        ParticleSystem particles = Add<ParticleSystem>(Make("Particles", parent: prefabs));

        GameObject canvas = Make("Canvas");
        Hearts = Make("Hearts", parent: canvas);
        // Hearts begin at (20, 20) and are 40 apart.
        var hearts = Add<UpdateHealth>(Hearts, "start_point", Make("HeartsStart", 20, 20, canvas).transform, "empty", heartEmpty, "full", heartFull, "distance", 40f);
        Counter = Make("CrystalCounter", parent: canvas);
        Add<TextMeshProUGUI>(Counter);
        Add<UpdateCrystals>(Counter);
        // The game-over and pause panels start hidden until a script shows them.
        GameOver = Sleep(Make("GameOver", parent: canvas));
        PausePanel = Sleep(Make("PausePanel", parent: canvas));
        Pause = Add<PauseMenu>(canvas, "pauseMenu", PausePanel, "optionsMenu", Sleep(Make("PauseOptions", parent: canvas)));

        // The level runs along x: wall at -6, spawn at 0, crystal at 3, spikes at 5, checkpoint at
        // 8 and zombie at 14, which are the places the example jumps the player to.
        Box("Ground", 0, -0.5f, 60, 1, "Ground");
        Wall = Box("Wall", -6, 3, 1, 6, "Wall");
        GameObject spawn = Make("Spawn", 0, 1);
        Crystal = Box("Crystal", 3, 1, 0.5f, 0.5f);
        Add<Pickable>(Crystal, "pickUpType", "crystal", "amount", 1);
        Spikes = Box("Spikes", 5, 0.25f, 1, 0.5f);
        Add<Collision>(Spikes, "damage", 1);
        CheckPoint = Box("CheckPoint", 8, 1, 1, 2);

        Player = Box("Player", 0, 1, 1, 2, "Player", tag: "Player");
        Add<Rigidbody2D>(Player);
        // The second, half-height collider is shifted down 0.5 to fill the lower half of the 1 by
        // 2 standing box. It starts disabled, and both colliders go to MovementPlayer.
        var crouch = Add<BoxCollider2D>(Player, "size", new Vector2(1, 1), "offset", new Vector2(0, -0.5f));
        crouch.enabled = false;
        Add<DistanceJoint2D>(Player).enabled = false;
        Sprite = Make("Sprite", 0, 1, Player);
        Add<SpriteRenderer>(Sprite);
        Add<Animator>(Sprite);
        Sword = Box("Sword", 0.8f, 1, 1, 0.5f, parent: Sprite);
        Add<DealDamage>(Sword, "damage", 1);
        // Off until an AttackEnable message from the animation reaches AttackWorker on the sprite.
        Sleep(Sword);
        Add<AttackWorker>(Sprite, "attackCollider", Sword);
        Add<DeathWorker>(Sprite, "GameOver", GameOver);
        GameObject ground = Make("GroundChecker", 0, 0.05f, Player), wallChecker = Make("WallChecker", 0, 1.5f, Player);
        // A root taken out of roots, so it stays inactive after Wake.
        Hook = Sleep(Box("Hook", 0, 1, 0.3f, 0.3f));
        Add<Rigidbody2D>(Hook);
        Add<PolygonCollider2D>(Hook);
        Add<WallHook>(Hook, "player", Player.transform);
        Add<DrawRope>(Hook, "PlayerPoint", Player.transform, "HookPoint", Hook.transform, "model", new Mesh(), "material", new Material());

        Add<InputSystemKeyboard>(Player);
        Add<Health>(Player, "maxHP", 5, "hearts", hearts);
        Add<ReceiveDamage>(Player, "_hp", Player.transform);
        Add<PlayerDeath>(Player, "GameOver", GameOver, "deadTimer", 1f);
        // Spawn is at index 0 and CheckPoint at index 1, the same number as the checkPointID given
        // to CheckPoints below. The LayerMask casts are needed because GetMask returns an int, and
        // reflection will not store an int in a LayerMask field.
        Add<MovementPlayer>(Player, "checkpoints", new[] { spawn.transform, CheckPoint.transform }, "velocity", 5f, "jumpspeed", 8f,
            "GroundChecker", ground.transform, "wallChecker", wallChecker.transform, "height", 0.1f, "groundMask", (LayerMask)LayerMask.GetMask("Ground"),
            "uncrouchMask", (LayerMask)LayerMask.GetMask("Ground", "Ceiling"), "Colliders", new Collider2D[] { Player.GetComponent<BoxCollider2D>(), crouch }, "heightUncrouch", 2f);
        Add<Inventory>(Player, "crystalsText", Counter);
        Add<PlayerHeal>(Player, "healParticles", particles);
        Add<SaveAndLoad>(Player);
        Add<AttackPlayer>(Player);
        Add<HookThrow>(Player, "LaunchForce", 10f, "Hook", Hook);
        Add<VerticalThrow>(Player, "LaunchForce", 10f, "Hook", Hook);
        Add<Climb>(Player, "climbSpeed", 3f, "wallChecker", wallChecker.transform, "wallMask", (LayerMask)LayerMask.GetMask("Wall"),
            "groundMask", (LayerMask)LayerMask.GetMask("Ground"), "ceilingMask", (LayerMask)LayerMask.GetMask("Ceiling"), "wallCheckDistance", 0.6f, "Hook", Hook);
        Add<CheckPoints>(CheckPoint, "checkPointID", 1, "player", Player.transform);

        // The zombie drops the crystal template and shares the player's heal particles.
        BuildZombie(14, drop.transform, particles);
    }

    static void BuildZombie(float x, Transform drop, ParticleSystem particles)
    {
        Zombie = Box("Zombie", x, 1, 1, 2, "Enemy", tag: "Enemy");
        Add<Rigidbody2D>(Zombie);
        // Not tagged Player, so this Health starts at maxHP 3. With no hearts it shows nothing.
        Add<Health>(Zombie, "maxHP", 3);
        Add<ReceiveDamage>(Zombie, "_hp", Zombie.transform);
        Add<EnemyHooked>(Zombie);
        Add<Drop>(Zombie, "drop", drop);
        GameObject eyes = Make("Eyes", x, 1.5f, Zombie);
        Add<DetecPlayer>(Zombie, "PlayerChecker", eyes.transform, "detectDistance", 5f, "playerMask", (LayerMask)LayerMask.GetMask("Player"));
        ZombieSprite = Make("ZombieSprite", x, 1, Zombie);
        Add<Animator>(ZombieSprite);
        ZombieHitBox = Box("ZombieHitBox", x + 0.2f, 51, 1, 1, parent: Zombie);
        Add<DealDamage>(ZombieHitBox, "damage", 1);
        // The hit box stays off until AttackEnable reaches Zombie_attackWorker.
        Sleep(ZombieHitBox);
        Add<Zombie_attackWorker>(ZombieSprite, "attackCollider", ZombieHitBox);
        // currentState is the Patrol state returned by ZombieStates, so Controller.Start runs
        // Patrol's enter actions first.
        Add<Zombie>(Zombie, "attackCollider", ZombieHitBox, "deadParticles", particles, "startPosition", new Vector2(x, 1),
            "groundMask", (LayerMask)LayerMask.GetMask("Ground"), "playerMask", (LayerMask)LayerMask.GetMask("Player"), "obstacleMask", (LayerMask)LayerMask.GetMask("Wall"),
            "groundCheckerL", Make("GroundCheckerL", x - 0.5f, 0.05f, Zombie).transform, "groundCheckerR", Make("GroundCheckerR", x + 0.5f, 0.05f, Zombie).transform,
            "EyesChecker", eyes.transform, "patrolVelocity", 1f, "detectDistance", 5f, "chaseVelocity", 2f, "chaseDistance", 8f, "attackDistance", 1.5f,
            "turnTimer", 1f, "currentState", ZombieStates());
    }

    /// <summary>
    /// Stands in for an asset saved in the editor.
    /// </summary>
    static T Asset<T>() where T : ScriptableObject => ScriptableObject.CreateInstance<T>();

    /// <summary>
    /// A null falseState means the transition keeps the current state, because Controller skips a
    /// null choice.
    /// </summary>
    static Transition Go(Decision decision, State trueState, State falseState = null) =>
        new Transition { decision = decision, trueState = trueState, falseState = falseState };

    /// <summary>The zombie's states, wired as their assets are; returns Patrol, the first.</summary>
    public static State ZombieStates()
    {
        // Names are set so ZombieState can report them.
        State patrol = State("Patrol"), chase = State("Chase"), attack = State("Attack"), hooked = State("Hooked"), dead = State("Dead");
        var toDeath = Asset<ZombieDecisionAnyToDeath>();
        var toHooked = Asset<ZombieDecisionAnyToHooked>();
        patrol.enterActions = new Action[] { Asset<ZombieActionPatrolEnter>() };
        patrol.updateActions = new Action[] { Asset<ZombieActionPatrolUpdate>(), Asset<ZombieActionDetectUpdate>() };
        patrol.exitActions = new Action[] { Asset<ZombieActionPatrolExit>() };
        // The death and hooked checks come first in every list, so they win over the state's own
        // transitions in the same update.
        patrol.transitions = new[] { Go(toDeath, dead), Go(toHooked, hooked), Go(Asset<ZombieDecisionPatrolToChase>(), chase) };
        chase.enterActions = new Action[] { Asset<ZombieActionChaseEnter>() };
        chase.updateActions = new Action[] { Asset<ZombieActionChaseUpdate>() };
        chase.exitActions = new Action[] { Asset<ZombieActionChaseExit>() };
        chase.transitions = new[] { Go(toDeath, dead), Go(toHooked, hooked), Go(Asset<ZombieDecisionChaseToAttack>(), attack), Go(Asset<ZombieDecisionChaseToPatrol>(), patrol) };
        attack.enterActions = new Action[] { Asset<ZombieActionAttackEnter>() };
        attack.transitions = new[] { Go(toDeath, dead), Go(toHooked, hooked), Go(Asset<ZombieDecisionAttackToChase>(), chase) };
        // While the zombie is hooked, the choice is hooked, which is already the current state, so
        // it stays. Once released, the false side returns it to patrol.
        hooked.transitions = new[] { Go(toDeath, dead), Go(toHooked, hooked, patrol) };
        // Dead has no transitions, so once entered it is never left.
        dead.enterActions = new Action[] { Asset<ZombieActionDieEnter>() };
        return patrol;
    }

    static State State(string name)
    {
        State state = Asset<State>();
        state.name = name;
        return state;
    }
}
