/*
 * Runs scripted cutscenes. Each sequence is an ordered list of commands, and each command's string
 * parameters are parsed only when the command is reached. Update handles at most one command per
 * frame. OnTriggerCinematic picks a sequence and turns on a static mode flag that input code polls
 * to block player controls. Waits, dialogs and object travel hold back the next command until the
 * timer runs out, Return is pressed or the travel time elapses. Every other command moves on at
 * once. When the index passes the last command, the mode switches off.
 */
using System;
using UnityEngine;
using TMPro;


public class CinematicsManager : MonoBehaviour
{
    /// <summary>
    /// Unity stores these as numbers in the serialized sequences, so reordering or inserting
    /// members changes which command existing data refers to.
    /// </summary>
    public enum CinematicCommandId
    {
        enterCinematicMode,
        exitCinematicMode,
        wait,
        log,
        showDialog,
        setCameraPosition,
        setCameraSize,
        SetObjectActive,
        SetObjectPostion,
        setPlayerFacing,
        objectTravel



    }


    /// <summary>
    /// What param1 to param4 mean depends on id. Each is parsed with int.Parse or float.Parse only
    /// when the command runs, so a malformed value throws at that moment.
    /// </summary>
    [Serializable]
    public struct CinematicCommand
    {
        public CinematicCommandId id;
        public string param1;
        public string param2;
        public string param3;
        public string param4;

    }

    [Serializable]
    public struct CinematicSequence
    {
        public string name;
        public CinematicCommand[] cinematicCommands;

    }

    public Transform gameCamera;
    /// <summary>
    /// Indexed by param1 of setCameraPosition.
    /// </summary>
    public Transform[] cameraPosition;
    public Transform player;
    /// <summary>
    /// Targets indexed by position id: param1 of objectTravel and param2 of SetObjectPostion.
    /// </summary>
    public Transform[] objectPositions;
    /// <summary>
    /// Indexed by the object id used in SetObjectActive, SetObjectPostion and objectTravel.
    /// </summary>
    public GameObject[] objects;


    [Header("Cinematic System")]
    public CinematicSequence[] sequences;

    /// <summary>
    /// Playback cursor: the running sequence and the next command in it. The index is only advanced
    /// from Update.
    /// </summary>
    int sequenceIndex;
    int commandIndex;
    bool waiting;
    float waitTimer;
    /// <summary>
    /// State of an object travel in progress: which object moves, the target position, the Lerp
    /// fraction applied each frame and the seconds left.
    /// </summary>
    bool moving;
    int movingId;
    float movingVelocity;
    float movingTemp;
    int objectId;



    [Header("Dialong system")]
    public Transform[] dialogCommon;
    /// <summary>
    /// Portraits indexed by DialogData.character. Exactly one is shown for each dialog line.
    /// </summary>
    public Transform[] dialogCharacters;
    public Transform dialogText;

    [Serializable]
    public struct DialogData
    {
        public int character;
        public string text;

    }


    /// <summary>
    /// Indexed by param1 of showDialog. Each entry picks a portrait and the text to show.
    /// </summary>
    public DialogData[] dialogsData;







    bool showingDialog;
    TextMeshPro dialogTextC;
    int dialogIndex;
    /// <summary>
    /// Static, so other scripts can read it without a reference. It is shared by every
    /// CinematicsManager.
    /// </summary>
    static bool isCinematicMode;

    GameCamera gameCameraC;

    // Start is called before the first frame update
    void Start()
    {
        // Reset on scene start because a static value would otherwise keep its old state across a
        // scene load.
        isCinematicMode = false;
        waiting = false;
        showingDialog = false;
        dialogIndex = 0;
        dialogTextC = dialogText.GetComponent<TextMeshPro>();
        gameCameraC = gameCamera.GetComponent<GameCamera>();
        moving = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (isCinematicMode)
        {
            // While a dialog is open, no command runs. The UI is rebuilt every frame: all common
            // parts on, all portraits off, then only the speaker's portrait on.
            if (showingDialog)
            {

                for (int index = 0; index < dialogCommon.Length; index++)
                {
                    dialogCommon[index].gameObject.SetActive(true);
                }

                for (int index = 0; index < dialogCharacters.Length; index++)
                {
                    dialogCharacters[index].gameObject.SetActive(false);
                }
                int characterId = dialogsData[dialogIndex].character;
                string text = dialogsData[dialogIndex].text;

                dialogCharacters[characterId].gameObject.SetActive(true);

                dialogTextC.text = text;

                // Return closes the dialog and moves past the showDialog command, which was left
                // unadvanced when it ran.
                if (Input.GetKeyDown(KeyCode.Return))
                {
                    showingDialog = false;
                    for (int index = 0; index < dialogCommon.Length; index++)
                    {
                        dialogCommon[index].gameObject.SetActive(false);
                    }

                    for (int index = 0; index < dialogCharacters.Length; index++)
                    {
                        dialogCharacters[index].gameObject.SetActive(false);
                    }


                    commandIndex++;


                }



            }
            else
            {

                if (waiting)
                {
                    // The timer is checked before it is reduced, so a wait ends on the frame after
                    // it reaches zero. Even a wait of 0 holds the sequence for one frame.
                    if (waitTimer <= 0)
                    {
                        waiting = false;
                        commandIndex++;
                        return;
                    }
                    waitTimer -= Time.deltaTime;
                    return;
                }
                if (moving)
                {
                        // Lerp with a fixed fraction moves the object that share of the remaining
                        // gap each frame. With velocity 0.1 it covers about 10% per frame and
                        // slows as it nears the target, so progress is counted per frame, not per
                        // second.
                        objects[objectId].transform.position = Vector3.Lerp(objects[objectId].transform.position, objectPositions[movingId].position, movingVelocity);
                        // When the time runs out, the object stops wherever it is, even short of
                        // the target. The following command runs on a later frame.
                        if(movingTemp <= 0)
                        {
                        moving = false;
                        }
                    movingTemp -= Time.deltaTime;
                    return;

                }

                // Past the end of the sequence the mode turns off and Update goes idle.
                if (commandIndex < sequences[sequenceIndex].cinematicCommands.Length)
                {
                    CinematicCommand command = sequences[sequenceIndex].cinematicCommands[commandIndex];


                    if (command.id == CinematicCommandId.enterCinematicMode)
                    {
                        gameCamera.gameObject.SetActive(true);
                        // isCinematicMode is already true while commands run, so this command
                        // mainly switches the cinematic camera on.
                        gameCameraC.EnterCinematicMode();
                        isCinematicMode = true;
                    }
                    else if (command.id == CinematicCommandId.exitCinematicMode)
                    {
                        gameCamera.gameObject.SetActive(false);
                        gameCameraC.ExitCinematicMode();
                        // Turning the mode off here stops Update before any later command. The
                        // index still advances below, but nothing runs until OnTriggerCinematic
                        // resets it.
                        isCinematicMode = false;
                    }
                    else if (command.id == CinematicCommandId.wait)
                    {
                        // param1 is the wait in seconds. For example, "1.5" holds the sequence for
                        // about 1.5 seconds of frame time.
                        float waitTime = float.Parse(command.param1);
                        waiting = true;
                        waitTimer = waitTime;

                    }
                    else if (command.id == CinematicCommandId.log)
                    {
                        string log = command.param1;
                        Debug.Log("Conematic Log: " + log);
                    }
                    else if (command.id == CinematicCommandId.showDialog)
                    {
                        // param1 is the index into dialogsData.
                        int idx = int.Parse(command.param1);
                        showingDialog = true;
                        dialogIndex = idx;

                    }
                    else if (command.id == CinematicCommandId.setCameraPosition)
                    {
                        int id = int.Parse(command.param1);
                        gameCamera.position = cameraPosition[id].position;
                    }
                    else if (command.id == CinematicCommandId.setCameraSize)
                    {
                        float size = float.Parse(command.param1);
                        gameCameraC.SetSize(size);
                    }
                    else if (command.id == CinematicCommandId.objectTravel)
                    {

                        // param1 is the position id, param2 the per-frame Lerp fraction, param3
                        // the object id and param4 the duration in seconds. The index advances at
                        // once, but Update then blocks while the object is moving.
                        int positionid = int.Parse(command.param1);
                        float velocity = float.Parse(command.param2);
                        int _objectId = int.Parse(command.param3);
                        float time = float.Parse(command.param4);
                        objectId = _objectId;
                        movingId = positionid;
                        movingVelocity = velocity;
                        moving = true;
                        movingTemp = time;

                    }
                    else if (command.id == CinematicCommandId.SetObjectActive)
                    {
                        int id = int.Parse(command.param1);
                        // param2 is parsed as a float. Only exactly 0 or 1 has an effect; any
                        // other value leaves the object as it is.
                        float turnOn = float.Parse(command.param2);
                        if (turnOn == 0)
                        {
                            objects[id].SetActive(false);
                        }
                        else if (turnOn == 1)
                        {
                            objects[id].SetActive(true);
                        }


                    }
                    else if (command.id == CinematicCommandId.SetObjectPostion)
                    {
                        int id = int.Parse(command.param1);
                        int _positionid = int.Parse(command.param2);

                        objects[id].transform.position = objectPositions[_positionid].position;


                    }
                    else if(command.id == CinematicCommandId.setPlayerFacing)
                    {
                        // 0 sets the default rotation and 1 turns the player 180 degrees about Y
                        // to mirror it. Any other value does nothing.
                        float facingId = float.Parse(command.param1);
                        if(facingId == 0)
                        {
                            player.rotation = Quaternion.Euler(0, 0, 0);
                        }
                        else if(facingId == 1)
                        {
                            player.rotation = Quaternion.Euler(0, 180, 0);
                        }

                    }
                    else
                    {
                        Debug.Log("Comando de cinematica no implementado");
                    }

                    // Commands that start a wait or a dialog leave the index where it is, and the
                    // code above advances it when they finish.
                    if (!waiting && !showingDialog)
                    {
                        commandIndex++;
                    }

                }
                else
                {
                    isCinematicMode = false;
                }


            }

        }


    }


    /// <summary>
    /// Ignored while a cinematic is running. Otherwise the next Update starts at command 0 of
    /// sequences[index].
    /// </summary>
    public void OnTriggerCinematic(int index)
    {
        if (!isCinematicMode)
        {
            sequenceIndex = index;
            isCinematicMode = true;
            commandIndex = 0;
        }
        else
        {
            Debug.Log("No puede iniciarse la cinematica " + index + " porque ya hay una en ejecución");
        }

    }

    /// <summary>
    /// Reports only whether a dialog is on screen, not whether a cinematic is running.
    /// </summary>
    public bool IsShowingCinematic()
    {
        return showingDialog;
    }

    /// <summary>
    /// InputSystemKeyboard reads this to ignore gameplay input during a cutscene.
    /// </summary>
    public static bool IsCinematicModeOn()
    {
        return isCinematicMode;
    }


}
