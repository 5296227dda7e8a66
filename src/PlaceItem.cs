using UnityEngine;

/// <summary>
/// Sets down an item from the inventory two units in front of the player.
/// </summary>
public class PlaceItem : MonoBehaviour
{
    public GameObject placingItem;

    /// <summary>
    /// A cooking pot is set down with its CookingSystem, so that it warms on a fire.
    /// </summary>
    public void turnOnSystemPlaceItem(bool isCookingPot = false)
    {
        Transform player = MySingletonClass.Instance.referencePlayer.transform;
        placingItem.transform.position = player.position + player.forward * 2f;
        if (isCookingPot && !placingItem.GetComponent<CookingSystem>())
        {
            placingItem.AddComponent<CookingSystem>();
        }
    }
}
