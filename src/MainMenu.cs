/*
 * Switches between the main, options and new-game panels and starts play. NewGame overwrites the
 * stored save with checkpoint 0, 5 health and 0 crystals and then loads it. Continue loads the
 * stored save unchanged. Both then load the MainGame scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{
    public GameObject optionsMenu;
    public GameObject mainMenu;
    public GameObject newGame;

    public void openOptions()
    {
        mainMenu.SetActive(false);
        optionsMenu.SetActive(true);
    }

    public void closeOptions()
    {
        mainMenu.SetActive(true);
        optionsMenu.SetActive(false);
    }

    public void QuitGame()
    {
        Application.Quit();
    }

    public void PlayOption()
    {
        mainMenu.SetActive(false);
        newGame.SetActive(true);
    }

    public void Back()
    {
        mainMenu.SetActive(true);
        newGame.SetActive(false);
    }

    public void NewGame()
    {
        SimpleDB.DBinstance.NewCharacter(0,5,0);
        SimpleDB.DBinstance.LoadGame();
        SceneManager.LoadScene("MainGame");
    }

    public void Continue()
    {
        SimpleDB.DBinstance.LoadGame();
        SceneManager.LoadScene("MainGame");
    }





}
