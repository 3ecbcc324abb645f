/*
 * Keeps the player's count of health crystals and mirrors it to an on-screen counter. Start loads
 * the count from SimpleDB, and AddItem changes it only for the "crystal" type; each change pushes
 * the new value into the UpdateCrystals component and refreshes it. Other item types are ignored.
 * Awake also builds an empty list for each configured collectable name.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class CollectableItem
{
    public int quantity;
    public string name;
    public GameObject canvasItem;
}

public class Inventory : MonoBehaviour
{
    public static Inventory Intance;

    [SerializeField] private List<CollectableItem> pickableList = new List<CollectableItem>();
    [SerializeField] Dictionary<string, List<GameObject>> _items = new Dictionary<string, List<GameObject>>();

    UI launcher;
    int healthCrystal;
    [SerializeField] private GameObject crystalsText;

    public void UpdateValue(string s, int q)
    { }

    void Awake()
    {
        
        for (int i = 0; i < pickableList.Count; i++)
        {
            var item = pickableList[i];

            // Dictionary.Add throws if two entries in pickableList share a name, so names must be
            // unique.
            _items.Add(item.name, new List<GameObject>());
            
            
        }
    }

    void Start()
    {
        
        healthCrystal = SimpleDB.DBinstance.currentCrystals;
        UpdateCrystals crill = crystalsText.GetComponent<UpdateCrystals>();
        crill.amount = healthCrystal;
        crill.UpdateAmount();
    }

    public void AddItem (string type, int amount)
    {   
        if(type == "crystal")
        {
            // amount may be negative; PlayerHeal passes -1 to spend a crystal, and no lower bound
            // is applied here.
            healthCrystal += amount;
            UpdateCrystals crill = crystalsText.GetComponent<UpdateCrystals>();
            crill.amount = healthCrystal;
            crill.UpdateAmount();
            
        }
    }

    public int hCrystals()
    {
        return healthCrystal;
    }

}
