using UnityEngine;

/// <summary>
/// The cinematic camera. A cinematic may change its size; leaving cinematic mode gives back the
/// size it had on entering.
/// </summary>
public class GameCamera : MonoBehaviour
{
    Camera _camera;
    float normalSize;

    void Awake()
    {
        // Awake runs when the object is first activated, before the enter command uses it.
        _camera = GetComponent<Camera>();
    }

    public void EnterCinematicMode()
    {
        normalSize = _camera.orthographicSize;
    }

    public void ExitCinematicMode()
    {
        _camera.orthographicSize = normalSize;
    }

    public void SetSize(float size)
    {
        _camera.orthographicSize = size;
    }
}
