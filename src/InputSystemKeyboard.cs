/*
 * Polls the legacy Input API every frame and republishes it as axis values and per-key events for
 * gameplay scripts. Gameplay input is read only outside the tutorial, cinematic and pause states.
 * During the credits nothing is read, not even Escape.
 */
using UnityEngine;

public class InputSystemKeyboard : MonoBehaviour
{
    /// <summary>
    /// Each event starts with an empty delegate, so raising it needs no null check even when
    /// nothing has subscribed.
    /// </summary>
    public event System.Action lClick = delegate { };
    public event System.Action RClick = delegate { };
    public event System.Action Space = delegate { };
    public event System.Action ePresed = delegate { };
    public event System.Action qPresed = delegate { };
    public event System.Action wPresed = delegate { };
    public event System.Action cPresed = delegate { };
    public bool inTuto;

    public float hor { get; private set; }
    public float ver { get; private set; }

    /// <summary>
    /// Static, so listeners need no reference. Unlike the other events, it is raised while paused,
    /// in a cutscene or in the tutorial.
    /// </summary>
    public static event System.Action EscPresed = delegate { };

    // Update is called once per frame
    void Update()
    {
        if(!EndGame.onCredits)
        {
        if (!inTuto && !CinematicsManager.IsCinematicModeOn() && !PauseMenu.gamePaused)
        {

            // Raw axes give -1, 0 or 1 with no smoothing. While input is blocked they keep their
            // last value instead of returning to zero.
            hor = Input.GetAxisRaw("Horizontal");
            ver = Input.GetAxisRaw("Vertical");

            if (Input.GetButtonDown("Fire1"))
            {
                lClick();
            }

            if (Input.GetButtonDown("Fire2"))
            {
                RClick();
            }

            if (Input.GetKeyDown(KeyCode.E))
            {
                ePresed();
            }

            if (Input.GetKeyDown(KeyCode.Q))
            {
                qPresed();
            }

            if (Input.GetKeyDown(KeyCode.W))
            {
                wPresed();
            }

            if (Input.GetKeyDown(KeyCode.C))
            {
                cPresed();
            }

            if (Input.GetKeyDown("space"))
            {
                Space();
            }

        }

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            EscPresed();
        }
        }
    }

}
