/*
 * Shows the game-over object and freezes gameplay by setting the time scale to zero.
 */
using UnityEngine;

public class DeathWorker : MonoBehaviour
{
    [SerializeField] private GameObject GameOver;
    public void Die() {
        GameOver.SetActive(true);
        Time.timeScale = 0;
    }
}
