/*
 * When anything enters this trigger, it shows the end screen and starts the credits animation. Its
 * buttons restart from the saved progress or return to the main menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class EndGame : MonoBehaviour
{
    [SerializeField] private GameObject EndScreen;
    [SerializeField] private GameObject Credits;

    /// <summary>
    /// Static flag that InputSystemKeyboard reads to block all input, Escape included. Both buttons
    /// clear it before leaving the scene.
    /// </summary>
    public static bool onCredits = false;
    void OnTriggerEnter2D(Collider2D collision)
    {
        onCredits = true;
        EndScreen.SetActive(true);
        Credits.SetActive(true);
        Credits.GetComponent<Animator>().SetTrigger("CreditsBegin");
    }

    public void Restart()
    {
        onCredits = false;
        // timeScale is global and outlives scene loads, so it is set back to 1 before loading.
        Time.timeScale = 1;
        SimpleDB.DBinstance.LoadGame();
        SceneManager.LoadScene("MainGame");
    }

    public void MainMenu()
    {
        onCredits = false;
        Time.timeScale = 1;
        SceneManager.LoadScene("MainMenu");

    }
}
