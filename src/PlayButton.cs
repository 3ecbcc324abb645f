/*
 * Hides the listed objects at start. Play shows all of them and hides the menu canvas, and Close
 * asks the application to quit.
 */
using UnityEngine;

public class PlayButton : MonoBehaviour
{
    [SerializeField] private GameObject[] objects;
    [SerializeField] private Canvas menu;

    private void Start()
    {
        for(int i = 0; i < objects.Length; i++)
        {
            objects[i].SetActive(false);
        }
    }

    public void Play()
    {
        for (int i = 0; i < objects.Length; i++)
        {
            objects[i].SetActive(true);
        }
        menu.gameObject.SetActive(false);
    }
    public void Close()
    {
        // Has no effect when running in the editor.
        Application.Quit();
    }


}
