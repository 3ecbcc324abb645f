using UnityEngine;

/// <summary>
/// Hit points of the player or an enemy. The player starts from the saved game; anything else
/// starts at the maximum.
/// </summary>
public class Health : MonoBehaviour
{
    [SerializeField] private int maxHP;
    [SerializeField] private UpdateHealth hearts;
    private int HP;

    /// <summary>
    /// Raised after every hit that leaves HP at 0 or below, so it can come more than once.
    /// </summary>
    public event System.Action OnDeath = delegate { };

    void Start()
    {
        HP = CompareTag("Player") ? SimpleDB.DBinstance.currentHP : maxHP;
        if (hearts != null)
        {
            hearts.CreateContainers(maxHP);
        }
        ShowHP();
    }

    public void LooseHP(int damage)
    {
        // No floor: overkill leaves HP below zero.
        HP -= damage;
        ShowHP();
        if (HP <= 0)
        {
            OnDeath();
        }
    }

    public void Heal(int amount)
    {
        HP += amount;
        if (HP > maxHP)
        {
            HP = maxHP;
        }
        ShowHP();
    }

    void ShowHP()
    {
        if (hearts != null)
        {
            // The hearts can only show 0..maxHP.
            hearts.amount = Mathf.Clamp(HP, 0, maxHP);
            hearts.UpdateAmount();
        }
    }

    public int sendHP()
    {
        return HP;
    }

    public int sendMax()
    {
        return maxHP;
    }
}
