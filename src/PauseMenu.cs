/*
 * Toggles pause on each Escape event. Pausing freezes time with a timeScale of 0 and shows the
 * pause panel. Escape while paused either closes the options panel back to the pause panel or
 * resumes play. gamePaused is static, so it is shared and survives scene loads, which is why
 * QuitGame clears it and restores timeScale before loading the main menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PauseMenu : MonoBehaviour
{
    [SerializeField] private GameObject pauseMenu;
    public GameObject optionsMenu;
    public static bool gamePaused = false;


    private void Start()
    {
        // Restores normal time when the scene starts, because timeScale persists across scene
        // loads.
        Time.timeScale = 1f;
    }

    private void OnEnable()
    {
        InputSystemKeyboard.EscPresed += PausedGame;
    }
    private void OnDisable()
    {
        InputSystemKeyboard.EscPresed -= PausedGame;
    }

    void PausedGame()
    {
        if (gamePaused)
        {
            if (optionsMenu.activeInHierarchy)
                closeOptions();
            else
                Resume();
        }
        else
        {
            Pause();
        }
    }


    public void Pause()
    {
        System.GC.Collect();
        gamePaused = true;
        Time.timeScale = 0f;
        pauseMenu.SetActive(true);
    }

    public void Resume()
    {
        Time.timeScale = 1f;
        gamePaused = false;
        pauseMenu.SetActive(false);
    }

    public void QuitGame()
    {
        Time.timeScale = 1f;
        gamePaused = false;
        SceneManager.LoadScene("MainMenu");
    }

    public void openOptions()
    {
        pauseMenu.SetActive(false);
        optionsMenu.SetActive(true);
    }
    public void closeOptions()
    {
        pauseMenu.SetActive(true);
        optionsMenu.SetActive(false);
    }







}
