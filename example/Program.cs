// The start: plays one scripted run of the game, frame by frame, doing the host's part (keys,
// mouse, contacts, animation events, menu clicks), and prints what the game's scripts did.
using System;
using Mono.Data.Sqlite;
using UnityEngine;
using UnityEngine.SceneManagement;

// Start hooks the scene builder before the first LoadScene, so Presentation is built as it loads.
Scenes.Start();
SceneManager.LoadScene("Presentation");
// Runs the new scripts' Start.
Host.Frame();
Show("title screen");

Scenes.Press(KeyCode.Space);
Host.Frame();
Show("a key on the title");

Scenes.Menu.PlayOption();
Scenes.Menu.NewGame();
Host.Frame();
Show("New game");

Input.SetKey(KeyCode.D, true);
// D is held for ten frames, long enough for the walk to show in the velocity and the Run bool.
Host.Frame(10);
Input.SetKey(KeyCode.D, false);
Show($"walk right: velocity {Scenes.Player.GetComponent<Rigidbody2D>().velocity}, run {Scenes.Sprite.GetComponent<Animator>().GetBool("Run")}");
Host.Frame();

// Contacts are sent by hand, so the player is placed at the object first.
MoveTo(Scenes.Crystal);
Scenes.Touch(Scenes.Player, Scenes.Crystal);
Host.Frame();
Show("crystal picked up");

MoveTo(Scenes.Spikes);
Scenes.Touch(Scenes.Player, Scenes.Spikes);
Host.Frame();
Show("hit by the spikes");

// Press runs its own frame, so no extra Host.Frame is needed.
Scenes.Press(KeyCode.E);
Show("heal with E");

MoveTo(Scenes.CheckPoint);
Scenes.Touch(Scenes.Player, Scenes.CheckPoint);
Host.Frame();
Show("checkpoint");

Scenes.Player.transform.position = new Vector3(10, 1);
// Gives the zombie up to 120 frames to switch to Chase.
for (int i = 0; i < 120 && Scenes.ZombieState() != "Chase"; i++) Host.Frame();
Show("the zombie sees the player");

Scenes.Player.transform.position = new Vector3(13, 1);
Host.Frame();
Show("the player comes close");
// These messages stand in for the animation events that open and close the zombie's hit box around
// the contact.
Scenes.ZombieSprite.SendMessage("AttackEnable");
Scenes.Touch(Scenes.ZombieHitBox, Scenes.Player);
Scenes.ZombieSprite.SendMessage("AttackDisable");
Host.Frame();
Show("the zombie's attack lands");

// The zombie is built with maxHP 3 and the sword deals 1, so HP goes 2, 1, 0.
for (int hit = 1; hit <= 3; hit++)
{
    Scenes.Press(KeyCode.Mouse0);
    Scenes.Sprite.SendMessage("AttackEnable");
    Scenes.Touch(Scenes.Sword, Scenes.Zombie);
    Scenes.Sprite.SendMessage("AttackDisable");
    Host.Frame();
    Show($"sword hit {hit}: zombie HP {Scenes.Zombie.GetComponent<Health>().sendHP()}");
}
// The ?. prints nothing if no Pickable is found.
Show($"the zombie dropped a crystal at {UnityEngine.Object.FindObjectOfType<Pickable>()?.transform.position}");

// The first Escape pauses, the second resumes and the third pauses again, so that Quit can be
// clicked.
Scenes.Press(KeyCode.Escape);
Show($"Escape: paused {PauseMenu.gamePaused}, time scale {Time.timeScale}");
Scenes.Press(KeyCode.Escape);
Show($"Escape again: paused {PauseMenu.gamePaused}, time scale {Time.timeScale}");
Scenes.Press(KeyCode.Escape);
Scenes.Pause.QuitGame();
Host.Frame();
Show("the pause menu's Quit");

void MoveTo(GameObject target) => Scenes.Player.transform.position = target.transform.position;

void Show(string step)
{
    string scene = SceneManager.GetActiveScene().name;
    Console.WriteLine($"== {step}");
    Console.Write($"   scene {scene}");
    // The HUD and player exist only in MainGame.
    if (scene == "MainGame")
    {
        Console.Write($", HP {Scenes.Player.GetComponent<Health>().sendHP()}, hearts {Scenes.FullHearts()}, crystals {Scenes.Counter.GetComponent<TMPro.TextMeshProUGUI>().text}, zombie {Scenes.ZombieState()}");
    }
    using var connection = new SqliteConnection("URI=file:Progress.db");
    connection.Open();
    using var command = connection.CreateCommand();
    command.CommandText = "SELECT checkpoint, health, healthCrystals FROM player";
    using var reader = command.ExecuteReader();
    while (reader.Read()) Console.Write($", Progress.db: checkpoint {reader.GetInt32(0)}, HP {reader.GetInt32(1)}, crystals {reader.GetInt32(2)}");
    Console.WriteLine();
}
