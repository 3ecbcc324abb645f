/*
 * Runs a cinematic sequence that starts when the player touches a trigger, then checks what its
 * commands leave in the scene: a dialog that Return closes, the camera's position and size, an
 * object switched off, placed and moved, and the player's facing. It also checks that player input
 * is ignored while the sequence plays and answered again after it, and that touching the trigger
 * again starts nothing.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Command = CinematicsManager.CinematicCommand;

public class CinematicTests : GameTest
{
    /// <summary>
    /// Splits each line on single spaces. The first word must name a CinematicCommandId exactly, or
    /// Enum.Parse throws, and up to four further words become param1 to param4, with missing ones
    /// left null. So "objectTravel 1 1 0 0.1" gives "1", "1", "0" and "0.1".
    /// </summary>
    static Command[] Commands(params string[] lines) => lines.Select(l => l.Split(' ')).Select(p => new Command
    {
        id = Enum.Parse<CinematicsManager.CinematicCommandId>(p[0]),
        param1 = p.ElementAtOrDefault(1), param2 = p.ElementAtOrDefault(2), param3 = p.ElementAtOrDefault(3), param4 = p.ElementAtOrDefault(4),
    }).ToArray();

    [Fact]
    public void ATriggerPlaysItsSequenceOnceWithPlayerInputOff()
    {
        NewGame();
        GameObject camera = Scenes.Sleep(Scenes.Make("CinematicCamera"));
        Scenes.Add<Camera>(camera);
        Scenes.Add<GameCamera>(camera);
        GameObject spot = Scenes.Make("Spot", 7, 2), home = Scenes.Make("Home", 1, 1), box = Scenes.Make("Box", 1, 1);
        GameObject panel = Scenes.Sleep(Scenes.Make("DialogPanel")), face = Scenes.Sleep(Scenes.Make("Face")), text = Scenes.Make("DialogText");
        Scenes.Add<TMPro.TextMeshPro>(text);
        GameObject manager = Scenes.Make("Cinematics");
        CinematicsManager cinematics = Scenes.Add<CinematicsManager>(manager, "gameCamera", camera.transform, "cameraPosition", new[] { spot.transform },
            "player", Scenes.Player.transform, "objectPositions", new[] { spot.transform, home.transform }, "objects", new[] { box },
            "dialogCommon", new[] { panel.transform }, "dialogCharacters", new[] { face.transform }, "dialogText", text.transform,
            "dialogsData", new[] { new CinematicsManager.DialogData { character = 0, text = "Hello" } });
        // Command numbers index the arrays handed to the manager above, so the asserts below
        // compare against Spot, Home, the box and the one dialog line.
        cinematics.sequences = new[] { new CinematicsManager.CinematicSequence { name = "intro", cinematicCommands = Commands(
            "enterCinematicMode", "wait 0.1", "log hello", "showDialog 0", "setCameraPosition 0", "setCameraSize 3", "SetObjectActive 0 0",
            "SetObjectActive 0 2", "SetObjectPostion 0 0", "SetObjectActive 0 1", "objectTravel 1 1 0 0.1", "setPlayerFacing 1", "setPlayerFacing 5",
            "exitCinematicMode") } };
        GameObject trigger = Scenes.Box("Trigger", 2, 1, 1, 2);
        Scenes.Add<TriggerCinematic>(trigger, "index", 0, "CinematicsManager", manager.transform);
        Scenes.Wake();
        Host.Frame();

        Scenes.Touch(Scenes.Player, trigger);
        Input.SetKey(KeyCode.D, true);
        Host.Frame(20);
        Assert.True(CinematicsManager.IsCinematicModeOn() && cinematics.IsShowingCinematic() && camera.activeSelf);
        Assert.True(panel.activeSelf && face.activeSelf);
        Assert.Equal("Hello", text.GetComponent<TMPro.TextMeshPro>().text);
        // Holding D gives no x velocity while the cinematic plays.
        Assert.Equal(0, Body(Scenes.Player).velocity.x);
        cinematics.OnTriggerCinematic(0);
        Input.SetKey(KeyCode.D, false);

        // The dialog is expected closed as soon as Return is pressed, before any further frame
        // runs.
        Scenes.Press(KeyCode.Return);
        Assert.False(panel.activeSelf || face.activeSelf);
        Host.Frame(2);
        Assert.Equal(spot.transform.position, camera.transform.position);
        Assert.Equal(3, camera.GetComponent<Camera>().orthographicSize);
        Host.Frame(2);
        Assert.False(box.activeSelf);
        Host.Frame(20);
        Assert.True(box.activeSelf);
        Assert.Equal(home.transform.position, box.transform.position);
        Assert.NotEqual(0, Scenes.Player.transform.rotation.y);
        Assert.False(CinematicsManager.IsCinematicModeOn() || camera.activeSelf);
        // Expects 5 after exitCinematicMode, not the 3 the sequence set.
        Assert.Equal(5, camera.GetComponent<Camera>().orthographicSize);

        Input.SetKey(KeyCode.D, true);
        Host.Frame(2);
        Assert.Equal(5, Body(Scenes.Player).velocity.x);
        // The trigger has already played, so touching it again is expected to start nothing.
        Scenes.Touch(Scenes.Player, trigger);
        Host.Frame();
        Assert.False(CinematicsManager.IsCinematicModeOn());
    }
}
