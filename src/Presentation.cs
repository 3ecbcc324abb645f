/*
 * Loads the "MainMenu" scene on the first frame that any key or mouse button is pressed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Presentation : MonoBehaviour
{
    void Update()
    {
        if (Input.anyKeyDown)
        {
            SceneManager.LoadScene("MainMenu");
        }
    }
}
