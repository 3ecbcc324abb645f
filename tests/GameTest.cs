/*
 * Base class for the game's xUnit tests. Before each test, the constructor deletes Progress.db and
 * calls Scenes.Start, and the helpers fetch components, sounds and scene readings. Parallel runs
 * are turned off assembly-wide because every test shares one save file, one scene manager and
 * static state.
 */
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from an empty scene and no Progress.db.</summary>
public abstract class GameTest
{
    protected GameTest()
    {
        // Deleting the save first means no progress survives from an earlier test, and File.Delete
        // does nothing when the file is absent.
        File.Delete("Progress.db");
        Scenes.Start();
    }

    /// <summary>From the main menu's New game into "MainGame", its scripts started.</summary>
    protected static void NewGame()
    {
        SceneManager.LoadScene("MainMenu");
        Host.Frame();
        Scenes.Menu.NewGame();
        Host.Frame();
    }

    protected static Health HP(GameObject o) => o.GetComponent<Health>();
    protected static Animator Anim(GameObject o) => o.GetComponent<Animator>();
    protected static Rigidbody2D Body(GameObject o) => o.GetComponent<Rigidbody2D>();
    protected static AudioSource Sound(string name) => System.Array.Find(AudioManager.AudioInstance.sounds, s => s.name == name).source;
    protected static string Scene => SceneManager.GetActiveScene().name;
    protected static string ZombieState => Scenes.ZombieState();
    protected static int FullHearts() => Scenes.FullHearts();
}
