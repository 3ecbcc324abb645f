/*
 * Drives the player through MainGame with simulated keys, mouse and contacts, checking movement,
 * combat, health, crystals, saving, death and the hook. Most tests start with NewGame, then call
 * Scenes.Touch to deliver collisions and Host.Frame to let Update and physics run. Results are
 * read from the Rigidbody2D, the Animator flags, Health and the UI. Positions are set directly to
 * put the player on the ground, in the air or next to the wall.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class PlayerTests : GameTest
{
    [Fact]
    public void ACheckpointSavesAndTheNextGameStartsThere()
    {
        NewGame();
        // The crystal (+1 crystal), the spikes (-1 HP) and then the checkpoint are touched in that
        // order, so the save holds 1 crystal and 4 HP, and Continue must put the player on the
        // checkpoint with those values.
        Scenes.Touch(Scenes.Player, Scenes.Crystal);
        Scenes.Touch(Scenes.Player, Scenes.Spikes);
        Scenes.Touch(Scenes.Player, Scenes.CheckPoint);
        SceneManager.LoadScene("MainMenu");
        Host.Frame();
        Scenes.Menu.Continue();
        Host.Frame();
        Assert.Equal(Scenes.CheckPoint.transform.position, Scenes.Player.transform.position);
        Assert.Equal(4, HP(Scenes.Player).sendHP());
        Assert.Equal("1", Scenes.Counter.GetComponent<TMPro.TextMeshProUGUI>().text);
    }

    [Fact]
    public void PlayerRunsTurnsJumpsOnlyGroundedAndCrouchesUnderCover()
    {
        NewGame();
        Rigidbody2D body = Body(Scenes.Player);
        Transform player = Scenes.Player.transform;
        // Holding A for two frames gives an x velocity of -5 and turns the player's rotation.
        Input.SetKey(KeyCode.A, true);
        Host.Frame(2);
        Assert.Equal(-5, body.velocity.x);
        Assert.NotEqual(0, player.rotation.y);
        Assert.True(Anim(Scenes.Sprite).GetBool("Run"));
        Input.SetKey(KeyCode.A, false);

        // Holding D while crouched on C gives 2.5, half the run speed, and sets rotation.y back to
        // 0.
        Input.SetKey(KeyCode.C, true);
        Input.SetKey(KeyCode.D, true);
        Host.Frame(2);
        Assert.Equal(2.5f, body.velocity.x);
        Assert.Equal(0, player.rotation.y);
        // A Ceiling-tagged box at 1.9 up keeps the player crouched after C is released; once the
        // box is deactivated crouching ends and the speed returns to 5.
        GameObject cover = Scenes.Box("Ceiling", 0, 1.9f, 4, 0.5f, "Ceiling");
        Scenes.Wake();
        Input.SetKey(KeyCode.C, false);
        Host.Frame(2);
        Assert.True(Anim(Scenes.Sprite).GetBool("Crouching"));
        cover.SetActive(false);
        Host.Frame(2);
        Assert.False(Anim(Scenes.Sprite).GetBool("Crouching"));
        Assert.Equal(5, body.velocity.x);
        Input.SetKey(KeyCode.D, false);

        // W on the ground sets a vertical velocity of 8, while the same press at y = 5, off the
        // ground, leaves it at 0.
        Scenes.Press(KeyCode.W);
        Assert.Equal(8, body.velocity.y);
        body.velocity = Vector2.zero;
        player.position = new Vector3(0, 5);
        Scenes.Press(KeyCode.W);
        Assert.Equal(0, body.velocity.y);
    }

    [Fact]
    public void TheSwordHitBoxHurtsWhatReceivesDamage()
    {
        NewGame();
        // Mouse0 only sets the Attack flag; the sword appears and plays its sound on the
        // AttackEnable animation event, and AttackDisable hides it again.
        Scenes.Press(KeyCode.Mouse0);
        Assert.True(Anim(Scenes.Sprite).GetBool("Attack"));
        Scenes.Sprite.SendMessage("AttackEnable");
        Assert.True(Scenes.Sword.activeSelf && Sound("Sword").isPlaying);
        Scenes.Touch(Scenes.Sword, Scenes.Zombie);
        Scenes.Touch(Scenes.Sword, Scenes.Spikes);
        // Of the two contacts, only the zombie's HP is checked, ending at 2.
        Assert.Equal(2, HP(Scenes.Zombie).sendHP());
        Scenes.Sprite.SendMessage("AttackDisable");
        Assert.False(Scenes.Sword.activeSelf);
    }

    [Fact]
    public void DamageLowersHPAndHeartsAndEveryHitAtZeroRaisesDeath()
    {
        NewGame();
        Health health = HP(Scenes.Player);
        int deaths = 0;
        // Counting OnDeath checks that every hit taken at zero HP or below raises death again:
        // reaching 0 gives one death, and a further hit of 2 takes HP to -2 and a second death
        // while the hearts stay at 0.
        health.OnDeath += () => deaths++;
        Assert.Equal(5, FullHearts());
        Scenes.Touch(Scenes.Player, Scenes.Spikes);
        Assert.Equal((4, 4, 0), (health.sendHP(), FullHearts(), deaths));
        health.LooseHP(4);
        Assert.Equal((0, 0, 1), (health.sendHP(), FullHearts(), deaths));
        health.LooseHP(2);
        Assert.Equal((-2, 0, 2), (health.sendHP(), FullHearts(), deaths));
        // Healing 10 from -2 is capped at the maximum of 5.
        health.Heal(10);
        Assert.Equal((5, 5), (health.sendHP(), FullHearts()));
    }

    [Fact]
    public void EHealsOneHPForOneCrystalOnlyWhenHurtAndStocked()
    {
        NewGame();
        Health health = HP(Scenes.Player);
        Inventory inventory = Scenes.Player.GetComponent<Inventory>();
        health.LooseHP(1);
        // With 4 HP and no crystals, E changes nothing.
        Scenes.Press(KeyCode.E);
        Assert.Equal(4, health.sendHP());

        // With two crystals, E heals one point for one crystal, to 5 HP with 1 crystal left,
        // playing the sound and spawning particles; at full HP a further E spends nothing.
        inventory.AddItem("crystal", 2);
        Scenes.Press(KeyCode.E);
        Assert.Equal((5, 1), (health.sendHP(), inventory.hCrystals()));
        Assert.True(Sound("Healing").isPlaying);
        Assert.NotNull(Object.FindObjectOfType<ParticleSystem>());
        Assert.Equal(5, FullHearts());
        Scenes.Press(KeyCode.E);
        Assert.Equal((5, 1), (health.sendHP(), inventory.hCrystals()));
    }

    [Fact]
    public void CrystalsStartFromTheSaveAndAddUpWhenPicked()
    {
        SceneManager.LoadScene("MainMenu");
        Host.Frame();
        SimpleDB.DBinstance.SaveCheckPoint(0, 5, 3);
        Scenes.Menu.Continue();
        Host.Frame();
        var counter = Scenes.Counter.GetComponent<TMPro.TextMeshProUGUI>();
        Assert.Equal("3", counter.text);
        // The zombie's collider entering the crystal's trigger does not count and a "gem" item is
        // not a crystal, so only the player's pickup moves the counter from 3 to 4.
        Scenes.Crystal.SendMessage("OnTriggerEnter2D", Scenes.Zombie.GetComponent<Collider2D>());
        Scenes.Touch(Scenes.Player, Scenes.Crystal);
        Scenes.Player.GetComponent<Inventory>().AddItem("gem", 1);
        Host.Frame();
        Assert.Equal("4", counter.text);
        // After a frame the picked crystal is destroyed, which Unity's == null reports.
        Assert.True(Scenes.Crystal == null);
    }

    [Fact]
    public void DeathPlaysDeadReleasesTheHookAndGameOverFreezesTime()
    {
        NewGame();
        // Q throws the hook; dying must deactivate it, and a later Q must not throw it again.
        Scenes.Press(KeyCode.Q);
        Host.Frame();
        Assert.True(Scenes.Hook.activeSelf);
        HP(Scenes.Player).LooseHP(5);
        Assert.True(Anim(Scenes.Sprite).GetBool("Dead") && Scenes.Player.GetComponent<PlayerDeath>().isDead());
        Assert.False(Scenes.Hook.activeSelf);
        Scenes.Press(KeyCode.Q);
        Assert.False(Scenes.Hook.activeSelf);
        // The Die animation event is what shows Game Over and freezes time at 0.
        Scenes.Sprite.SendMessage("Die");
        Assert.True(Scenes.GameOver.activeSelf);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void TheHookFliesTowardTheMouseSticksToAWallAndLetsGo()
    {
        NewGame();
        Input.mousePosition = new Vector3(3, 4);
        Scenes.Press(KeyCode.Mouse1);
        Assert.True(Scenes.Hook.activeSelf && Sound("Throw").isPlaying);
        // The 7.071 on each axis is a throw speed of 10, the speed the straight-up throw shows
        // later, along a 45-degree line: 10 / √2.
        Assert.Equal(7.071f, Body(Scenes.Hook).velocity.x, 3);
        Assert.Equal(7.071f, Body(Scenes.Hook).velocity.y, 3);
        Host.Frame();
        WallHook hook = Scenes.Hook.GetComponent<WallHook>();
        // The hook is placed against the wall before the touch, and sticking to the wall freezes
        // all its constraints.
        Scenes.Hook.transform.position = new Vector3(-5.6f, 3);
        Scenes.Touch(Scenes.Hook, Scenes.Wall);
        Assert.True(hook.IsHooked() && hook.IsWallHooked() && Sound("HookHit").isPlaying);
        Assert.Equal(RigidbodyConstraints2D.FreezeAll, Body(Scenes.Hook).constraints);
        Host.Frame();
        // One matrix is drawn for the rope, and its translation (-2.8, 2) is halfway between the
        // hook at (-5.6, 3) and (0, 1), the spot these tests return the player to.
        Matrix4x4 rope = Assert.Single(Graphics.drawn);
        Assert.Equal((-2.8f, 2f), (rope[0, 3], rope[1, 3]));
        // A second Mouse1 press while hooked lets go and hides the hook.
        Scenes.Press(KeyCode.Mouse1);
        Assert.False(Scenes.Hook.activeSelf || hook.IsHooked());
    }

    [Fact]
    public void TheHookNeedsGroundTiesToObjectsAndEnemiesAndFollowsThem()
    {
        NewGame();
        Scenes.Player.transform.position = new Vector3(0, 5);
        // At y = 5 the player is off the ground and the Mouse1 throw is refused.
        Scenes.Press(KeyCode.Mouse1);
        Assert.False(Scenes.Hook.activeSelf);
        Scenes.Player.transform.position = new Vector3(0, 1);

        GameObject crate = Scenes.Box("Crate", 4, 1, 1, 1, tag: "Object");
        Scenes.Add<Rigidbody2D>(crate);
        Scenes.Wake();
        Scenes.Press(KeyCode.Q);
        Host.Frame();
        // Q throws straight up: transform.right points along +y and the velocity is 10.
        Assert.Equal(1, Scenes.Hook.transform.right.y, 3);
        Assert.Equal(10, Body(Scenes.Hook).velocity.y, 3);
        Scenes.Touch(Scenes.Hook, crate);
        DistanceJoint2D joint = Scenes.Player.GetComponent<DistanceJoint2D>();
        Assert.True(joint.enabled && joint.connectedBody == Body(crate));
        // The distance joint ties the player to the crate's body at 4, the gap between the player
        // at (0, 1) and the crate at (4, 1).
        Assert.Equal(4, joint.distance, 3);
        // Moving the crate 2 to the right carries the hook to x = 2, so the hook moves with what
        // it hit.
        crate.transform.position = new Vector3(6, 1);
        Host.Frame();
        Assert.Equal(2, Scenes.Hook.transform.position.x, 3);
        Scenes.Press(KeyCode.Q);
        Assert.False(joint.enabled || Scenes.Hook.activeSelf);

        Scenes.Press(KeyCode.Q);
        Host.Frame();
        Scenes.Touch(Scenes.Hook, Scenes.Zombie);
        // Three frames pass before the zombie's state is read, and one frame after the release
        // before it is back to Patrol.
        Host.Frame(3);
        Assert.Equal("Hooked", ZombieState);
        Assert.True(joint.enabled && joint.connectedBody == Body(Scenes.Zombie));
        Scenes.Press(KeyCode.Q);
        Host.Frame();
        Assert.Equal("Patrol", ZombieState);
        Assert.False(joint.enabled);
    }

    [Fact]
    public void ThePlayerClimbsAHookedWallAndStopsWhenTheHookBreaksOrAtTheTop()
    {
        NewGame();
        Climb climb = Scenes.Player.GetComponent<Climb>();
        Rigidbody2D body = Body(Scenes.Player);
        HookToWall();
        Assert.True(climb.IsClimbing() && Anim(Scenes.Sprite).GetBool("Climbing"));
        // While climbing, gravity scale is 0; W and S set vertical speeds of 3 and -3, and with no
        // key held the player stops.
        Assert.Equal(0, body.gravityScale);
        Input.SetKey(KeyCode.W, true);
        Host.Frame();
        Assert.Equal(3, body.velocity.y);
        Input.SetKey(KeyCode.W, false);
        Input.SetKey(KeyCode.S, true);
        Host.Frame();
        Assert.Equal(-3, body.velocity.y);
        Input.SetKey(KeyCode.S, false);
        Host.Frame();
        Assert.Equal(Vector2.zero, body.velocity);

        // Breaking the hook ends the climb and restores gravity to 1.
        Scenes.Hook.GetComponent<WallHook>().UnHook();
        Host.Frame();
        Assert.False(climb.IsClimbing());
        Assert.Equal(1, body.gravityScale);

        HookToWall();
        // Raising the player to the hook's height at (-5.35, 3) counts as reaching the top:
        // climbing stops and the hook is put away.
        Scenes.Player.transform.position = new Vector3(-5.35f, 3);
        Host.Frame();
        Assert.False(climb.IsClimbing() || Scenes.Hook.activeSelf);

        // A Ceiling-tagged box also works as an anchor: a hook touching it at 3.8 reports
        // ceiling-hooked and starts a climb.
        GameObject ceiling = Scenes.Box("Ceiling", 0, 4, 4, 0.5f, "Ceiling");
        Scenes.Wake();
        Scenes.Player.transform.position = new Vector3(0, 1);
        Scenes.Press(KeyCode.Q);
        Host.Frame();
        Scenes.Hook.transform.position = new Vector3(0, 3.8f);
        Scenes.Touch(Scenes.Hook, ceiling);
        Host.Frame();
        Assert.True(Scenes.Hook.GetComponent<WallHook>().IsCeilingHooked() && climb.IsClimbing());
    }

    /// <summary>
    /// Puts the player beside the wall at (-5.35, 1), throws with Q, moves the hook onto the wall
    /// at (-5.4, 3) and touches it, then runs a frame so the climb can begin.
    /// </summary>
    static void HookToWall()
    {
        Scenes.Player.transform.position = new Vector3(-5.35f, 1);
        Scenes.Press(KeyCode.Q);
        Host.Frame();
        Scenes.Hook.transform.position = new Vector3(-5.4f, 3);
        Scenes.Touch(Scenes.Hook, Scenes.Wall);
        Host.Frame();
    }
}
