/*
 * Abstract base for displayed counters: subclasses redraw from the public amount when UpdateAmount
 * is called.
 */
using UnityEngine;

public abstract class UI : MonoBehaviour
{
    public int amount;
    public abstract void UpdateAmount();
}
