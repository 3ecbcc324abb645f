/*
 * When any 2D collider enters this trigger, it saves this checkpoint's ID together with the
 * player's current health and crystals, both read through the player's SaveAndLoad component.
 */
using UnityEngine;

public class CheckPoints : MonoBehaviour
{
    [SerializeField] private int checkPointID;
    private SaveAndLoad _SaL;
    [SerializeField] private Transform player;
    // Start is called before the first frame update
    void Start()
    {
        _SaL = player.GetComponent<SaveAndLoad>();
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        int HP = _SaL.SaveHP();
        int Crystals = _SaL.SaveCrystals();
        SimpleDB.DBinstance.SaveCheckPoint(checkPointID, HP, Crystals);
    }
}
