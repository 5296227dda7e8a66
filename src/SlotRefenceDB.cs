using UnityEngine;

/// <summary>
/// An inventory slot: the item it shows and how many.
/// </summary>
public class SlotRefenceDB : MonoBehaviour
{
    public int itemId;
    public int count;
}
