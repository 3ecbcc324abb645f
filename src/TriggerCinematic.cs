using UnityEngine;

public class TriggerCinematic : MonoBehaviour
{
    public int index;
    public Transform CinematicsManager;

    private bool fired;
    private CinematicsManager CinematicsManagerC;
    // Start is called before the first frame update
    void Start()
    {
        CinematicsManagerC = CinematicsManager.GetComponent<CinematicsManager>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Fires once per trigger object. After the first entry, later entries do nothing, even if the
    /// manager was already running another sequence and ignored this one.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)
    {
        if(!fired)
        {
        CinematicsManagerC.OnTriggerCinematic(index);
        fired = true;
        }
    }

}
