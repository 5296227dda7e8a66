using UnityEngine;

/// <summary>
/// Sets down an item from the inventory in front of the player.
/// </summary>
public class PlaceItem : MonoBehaviour
{
    public GameObject placingItem;
    public float distance = 2f;

    /// <summary>
    /// A cooking pot is set down with its CookingSystem, so that it warms on a fire.
    /// </summary>
    public void turnOnSystemPlaceItem(bool isCookingPot = false)
    {
        Transform player = MySingletonClass.Instance.referencePlayer.transform;
        placingItem.transform.position = player.position + player.forward * distance;
        if (isCookingPot && !placingItem.GetComponent<CookingSystem>())
        {
            placingItem.AddComponent<CookingSystem>();
        }
    }
}
