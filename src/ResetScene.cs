/*
 * Loads "SampleScene" from a private Reset method, which Unity sends as an editor message when the
 * component is added or reset.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ResetScene : MonoBehaviour
{
    private void OnEnable() {
        
    }
    private void OnDisable() {
        
    }

    private void Reset()
    {
        SceneManager.LoadScene("SampleScene");
    }
}
