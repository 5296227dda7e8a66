using UnityEngine;

/// <summary>
/// What the player holds and what is near: the weapon in the hand (weaponBox), a torch or bucket in
/// the other hand, the cooking pot and the drop in reach, and their buttons.
/// </summary>
public class PlayerEquipSystemBark : MonoBehaviour
{
    public enum SecondaryItems
    {
        Torch,
        Bucket
    }

    public GameObject SleepIcon;
    public GameObject cookingButton;
    public GameObject pickUpPanel;
    public GameObject cookingPot;
    public GameObject nearestDrop;
    public GameObject weaponBox;
    public GameObject secondaryItemBox;
    public GameObject weaponEquiped;
    public GameObject secondaryItemEquiped;

    /// <summary>
    /// The weapon table's row of the weapon in the hand, which desDurability wears.
    /// </summary>
    private WeaponInventory weaponRow;

    public void equipWeapon(int id)
    {
        InventoryDB inventory = GetComponent<InventoryDB>();
        string name = inventory.getNameItem(id);
        weaponRow = inventory.dts.getWeaponWithId(id);
        if (weaponEquiped != null)
        {
            Destroy(weaponEquiped);
        }
        weaponEquiped = hold(name, weaponBox);
        (weaponEquiped.GetComponent<DB_Item>() ?? weaponEquiped.AddComponent<DB_Item>()).nameRes = name;
    }

    public void equipSecondaryItem(SecondaryItems item)
    {
        if (secondaryItemEquiped != null)
        {
            Destroy(secondaryItemEquiped);
        }
        secondaryItemEquiped = hold(item.ToString(), secondaryItemBox);
    }

    private GameObject hold(string name, GameObject box)
    {
        GameObject held = Instantiate(Resources.Load("Items/" + name)) as GameObject;
        held.transform.SetParent(box.transform, false);
        return held;
    }

    /// <summary>
    /// Wears the weapon in the hand; at zero durability it breaks and leaves the weapon table.
    /// </summary>
    public void desDurability(int value)
    {
        if (weaponRow == null)
        {
            return;
        }
        weaponRow.durability -= value;
        InventoryDB inventory = GetComponent<InventoryDB>();
        if (weaponRow.durability > 0)
        {
            inventory.dts._connection.Update(weaponRow);
            return;
        }
        inventory.removeWeapon(weaponRow);
        Destroy(weaponEquiped);
        weaponEquiped = null;
        weaponRow = null;
    }

    public void disTemperature(int value)
    {
        if (cookingPot != null)
        {
            cookingPot.GetComponent<CookingSystem>().temperature -= value;
        }
    }
}
