/*
 * Reports the current crystal count and hit points from the sibling Inventory and Health for
 * saving.
 */
using UnityEngine;



public class SaveAndLoad : MonoBehaviour
{
    Health _hp;
    Inventory _inv;
    void Start()
    {
        _hp = GetComponent<Health>();
        _inv = GetComponent<Inventory>();
    }

    public int SaveCrystals()
    {
        return _inv.hCrystals();
    }
    public int SaveHP()
    {
        return _hp.sendHP();
    }
}
