/*
 * A minable rock: Mined subtracts damage, and at zero HP it spawns dropPrefab through PoolsManager
 * once and then destroys itself. When isPickupAble is set, its trigger shows the player's pickup
 * panel and registers this rock as the nearest drop.
 */
using UnityEngine;

public class RockScript : MonoBehaviour
{
    public bool isDroped;

    public GameObject dropPrefab;

    public float curHP = 50;
    public float maxHP = 50;

    public bool isPickupAble;

    public void Mined(float damage)
    {
        curHP -= damage;
        if (curHP <= 0f && !isDroped)
        {
            // With no dropPrefab assigned, a plain sphere is created one unit above the rock
            // instead of a pooled spawn.
            if (dropPrefab == null)
            {
                dropPrefab = GameObject.CreatePrimitive(PrimitiveType.Sphere);
                dropPrefab.transform.position = transform.position + Vector3.up;
            }
            else
            {
                PoolsManager.Spawn(dropPrefab, transform.position, Quaternion.identity);
            }
            // isDroped prevents a second drop if Mined runs again before the deferred Destroy
            // takes effect.
            isDroped = true;
            Destroy(gameObject);
        }
    }

    private void OnTriggerEnter(Collider _collider)
    {
        if (isPickupAble && _collider.CompareTag("Player"))
        {
            _collider.GetComponent<PlayerEquipSystemBark>().pickUpPanel.SetActive(true);
            _collider.GetComponent<PlayerEquipSystemBark>().nearestDrop = gameObject;
        }
    }

    private void OnTriggerExit(Collider _collider)
    {
        if (isPickupAble && _collider.CompareTag("Player"))
        {
            // Leaving the trigger hides the panel but leaves nearestDrop pointing at this object.
            _collider.GetComponent<PlayerEquipSystemBark>().pickUpPanel.SetActive(false);
        }
    }
}
