/*
 * Keeps the player's inventory in a SQLite database through DataService and mirrors it as UI
 * slots. Items are added, used, crafted or removed by writing rows through DataService or its
 * connection. creatingSlots then clears the inventory container and, after a short wait, rebuilds
 * one slot prefab per row with a positive count. Using an item takes two calls: setActiveSlot
 * records the chosen slot and id, then useItem looks that id up in the weapon or item table and
 * equips, eats, places or warns. Crafting checks the ingredients, deducts each one from its row
 * and adds the product; getNameItem turns an id into the name used for recipe tables, icons and
 * prefabs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using SQLite4Unity3d;
/*
 * Класс для работы с базой данных инвентаря
 * */
public class InventoryDB : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so when several of these components exist it holds whichever woke last; other
    /// scripts reach the inventory through it.
    /// </summary>
    public static InventoryDB instance;
   public bool oldPlaceSys;
   public GameObject SystemsCore;

    public GameObject warningUseDialogBoxPanel;
    public GameObject warningCraftDialogBoxPanel;
    public GameObject warningNotChooseDialogBoxPanel;

    /// <summary>
    /// Set together with activeId by setActiveSlot and read by useItem; while this is null, useItem
    /// only shows the not-chosen warning panel.
    /// </summary>
    public SlotRefenceDB activeSlot;
    public int activeId;

    public SoundSystem soundSystem;
    public GameObject buttonInv;

    /// <summary>
    /// True when PlayerPrefs has no "PosX" key; Start then creates the database.
    /// </summary>
    public bool isCleanDB = false;
    public string dbName;
    /// <summary>
    /// Item table read by the item and cooking slot queries; weapon slots read weaponTableName
    /// instead.
    /// </summary>
    public string tableName;
    public string weaponTableName = "WeaponInventory";

    public GameObject prefabSlotInventory;
    public GameObject containerInventory;
    public GameObject containerCooking;
	
	/// <summary>
	/// All database access goes through this instance, either through its helper methods or
	/// straight through its _connection.
	/// </summary>
	public DataService dts = new DataService("SomeInventory");

    /// <summary>
    /// Hold the record last fetched by useItem; ForceCraft and craftItem declare locals with the
    /// same names and do not touch these fields.
    /// </summary>
    public WeaponInventory tempWeapon;
    public ContentOfInventory tempItem;
    /// <summary>
    /// Id from the last tryCraftItem call, kept so ForceCraft can still make that item after the
    /// ingredient check fails.
    /// </summary>
    private int forceCrafetId;

    void Awake()
    {
        instance = this;
    }
   
    void Start()
    {
     
        isCleanDB = !PlayerPrefs.HasKey("PosX");
        if (isCleanDB)
        {
            CreateDataBase();
		}
        
        
    }
    private void CreateDataBase()
    {
        //Database
     
        dts.CreateDB();
    }
    public void addItem(ContentOfInventory item)
    {
		
		// StartCoroutine runs addItemCoroutine up to its first yield at once, so the row is
		// written before the sound plays. The slots are not rebuilt here; craftItem calls
		// creatingSlots itself afterwards.
		StartCoroutine(addItemCoroutine(item));
        this.soundSystem.playTakeItemSound();
        StartCoroutine(blinkButton());
		
    }

    public IEnumerator addItemCoroutine(ContentOfInventory coi)
    {
        Debug.Log("From InventoryDB startCoroutine");
        dts.addItem(coi);
        yield return null;
    }

    
    public void addWeapon(WeaponInventory item)
    {
        Debug.Log("From InventoryDB addItem");
        // Random.Range with int arguments excludes the upper bound, so the hash is in 0..9999;
        // removeWeapon later deletes a weapon row by this hash.
        int newHash = UnityEngine.Random.Range(0, 10000);
        dts.addWeapon(item.id, item.durability, newHash);
        // Refreshes the panel from the item table; weapon rows are shown only by
        // creatingWeaponSlots.
        creatingSlots();
        this.soundSystem.playTakeItemSound();
        StartCoroutine(blinkButton());

    }
    public  void creatingCookingSlots()
    {
        removingSlots(containerCooking);
        this.GetComponent<PlayerEquipSystemBark>().disTemperature(0);
        // Unlike creatingSlots, the cooking container is filled in the same frame, with no delay
        // and no second clearing.
        StartCoroutine(creatingCookingSlotsCoroutine());
		
    }
    /// <summary>
    /// Makes one slot for each row whose count is above zero; rows at zero stay in the table but
    /// get no slot.
    /// </summary>
    public IEnumerator creatingCookingSlotsCoroutine()
    {

        // The table name is concatenated into the SQL text, so tableName must name an existing
        // table.
        List<ContentOfInventory> invList = dts._connection.Query<ContentOfInventory>("Select * From " + tableName);

        for (int i = 0; i < invList.Count; i++)
        {
            if (invList[i].count > 0)
            {


                // Each slot stores the row's id and count in SlotRefenceDB, shows the count in its
                // first Text child and loads its icon from Resources/Icons by item name. Scale is
                // reset to 1 because SetParent keeps world scale by default.
                GameObject tempSlotInventory = Instantiate(prefabSlotInventory);
                tempSlotInventory.transform.SetParent(containerCooking.transform);
                tempSlotInventory.GetComponent<SlotRefenceDB>().itemId = invList[i].id;
                tempSlotInventory.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
                tempSlotInventory.GetComponentInChildren<Text>().text = invList[i].count.ToString();
                tempSlotInventory.GetComponent<SlotRefenceDB>().count = invList[i].count;
                tempSlotInventory.transform.GetChild(0).GetComponent<Image>().sprite = Resources.Load<Sprite>("Icons/" + invList[i].name);

            }
        }
        yield return null;
    }
    public void creatingSlots()
    {
        // Clearing here empties the panel at once; the coroutine clears again after its delay and
        // then fills it.
        removingSlots(containerInventory);
        StartCoroutine(creatingSlotsCoroutine());
    }

    public IEnumerator creatingSlotsCoroutine()
    {

        // Unity destroys objects at the end of the frame, so by the time this wait ends, the slots
        // marked by Destroy are gone.
        yield return new WaitForSeconds(0.3f);
        // A rebuild asked for meanwhile would have filled the container too; this one replaces it.
        removingSlots(containerInventory);

        List<ContentOfInventory> invList = dts._connection.Query<ContentOfInventory>("Select * From " + tableName);

        for (int i = 0; i < invList.Count; i++)
        {
            // A row taken from 1 to 0 by removeItem loses its slot on the next rebuild.
            if (invList[i].count > 0)
            {


                GameObject tempSlotInventory = Instantiate(prefabSlotInventory);
                tempSlotInventory.transform.SetParent(containerInventory.transform);
                tempSlotInventory.GetComponent<SlotRefenceDB>().itemId = invList[i].id;
                tempSlotInventory.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
                tempSlotInventory.GetComponentInChildren<Text>().text = invList[i].count.ToString();
                tempSlotInventory.GetComponent<SlotRefenceDB>().count = invList[i].count;
                tempSlotInventory.transform.GetChild(0).GetComponent<Image>().sprite = Resources.Load<Sprite>("Icons/" + invList[i].name);

            }
        }
        yield return null;
    }
    public void creatingWeaponSlots()
    {
        removingSlots(containerInventory);
        StartCoroutine(creatingWeaponSlotsCoroutine());
    }
    public IEnumerator creatingWeaponSlotsCoroutine()
    {
        // Weapons come from their own table, and a slot appears for each row with durability above
        // zero.
        List<WeaponInventory> invList = dts._connection.Query<WeaponInventory>("Select * From " + weaponTableName);

        for (int i = 0; i < invList.Count; i++)
        {
            if (invList[i].durability > 0)
            {


                GameObject tempSlotInventory = Instantiate(prefabSlotInventory);
                tempSlotInventory.transform.SetParent(containerInventory.transform);
                tempSlotInventory.GetComponent<SlotRefenceDB>().itemId = invList[i].id;
                tempSlotInventory.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
                // Weapon slots show no number and report count 1, because each weapon copy is its
                // own row with its own hash.
                tempSlotInventory.GetComponentInChildren<Text>().text = string.Empty;
                tempSlotInventory.GetComponent<SlotRefenceDB>().count = 1;
                tempSlotInventory.transform.GetChild(0).GetComponent<Image>().sprite = Resources.Load<Sprite>("Icons/" + invList[i].name);

            }
        }
        yield return null;
    }
    /// <summary>
    /// Destroy only marks objects for removal at the end of the frame, so childCount and the
    /// GetChild indices stay valid for the whole loop.
    /// </summary>
    public void removingSlots(GameObject containerInventory)
    {
        int count = containerInventory.transform.childCount;
        for (int i = 0; i < count; i++)
        {
            Destroy(containerInventory.transform.GetChild(i).gameObject);
        }
    }

    private IEnumerator removingSlotsCoroutine()
    {
        int countSlots = containerInventory.transform.childCount;
        for (int i = 0; i < countSlots; i++)
        {
            Destroy(containerInventory.transform.GetChild(i).gameObject);
        }
        yield return null;
    }
    /// <summary>
    /// Pulses the inventory button over 1.25 seconds, setting its scale to 1, then 1/1.5 (about
    /// 0.67), then 1, then 0.5, and finally back to 1.
    /// </summary>
    private IEnumerator blinkButton()
    {
        yield return new WaitForSeconds(.25f);
        buttonInv.GetComponent<RectTransform>().localScale = Vector3.one;
        yield return new WaitForSeconds(.25f);
        buttonInv.GetComponent<RectTransform>().localScale = Vector3.one / 1.5f;
        yield return new WaitForSeconds(.25f);
        buttonInv.GetComponent<RectTransform>().localScale = Vector3.one;
        yield return new WaitForSeconds(.25f);
        buttonInv.GetComponent<RectTransform>().localScale = Vector3.one / 2f;
        yield return new WaitForSeconds(.25f);
        buttonInv.GetComponent<RectTransform>().localScale = Vector3.one;
    }
    public void setActiveSlot(SlotRefenceDB slotDB)
    {
        int _ID = slotDB.itemId;

        // Ids of zero or below are rejected with an error log, and the previous selection stays in
        // place.
        if (_ID <= 0)
        {
            Debug.LogError("FROM InventoryDB, не передан id предмета для использования");
            return;
        }

        
        this.activeSlot = slotDB;
        this.activeId = _ID;
        Debug.Log("FROM InventoryDB, передан для использования id=" + _ID);
    }

    public void useItem()
    {
        if (this.activeSlot != null)
        {
            int id;
            // These four ids are read from the weapon table; every other id is read from the item
            // table.
            if (this.activeId == 1 || this.activeId == 15 ||
                this.activeId == 19 || this.activeId == 20)
            {
                Debug.LogWarning("useItem id  1||15");
                tempWeapon = dts.getWeaponWithId(activeId);
                if (tempWeapon == null)
                {
                    Debug.LogError("Объект не найден в базе данных");
                    return;
                }
				
				id = tempWeapon.id;
                // Ids 15, 19 and 20 each go to equipWeapon. Id 1 has no case of its own and
                // reaches equipWeapon through the default branch.
                switch (id)
                {
                    case 15:
                        this.GetComponent<PlayerEquipSystemBark>().equipWeapon(tempWeapon.id);
                        break;
                    case 16: //burnStick 
                        break;
                    case 17: //bricks
                        break;
                    case 18: //sharpStick
                        break;
                    case 19:
                        this.GetComponent<PlayerEquipSystemBark>().equipWeapon(tempWeapon.id);
                        break;
                    case 20:
                        this.GetComponent<PlayerEquipSystemBark>().equipWeapon(tempWeapon.id);
                        break;
                   default:
                       if (id==1)
                       {
                           this.GetComponent<PlayerEquipSystemBark>().equipWeapon(tempWeapon.id);
                       }
                       break;
                }
            }
            else

            {
                tempItem = dts.getItemWithId(activeId);

                if (tempItem == null)
                {
                    Debug.LogError("Объект не найден в базе данных");
                    return;
                }

                id = tempItem.id;
                // Food ids play the eat sound, pass a negative amount to GetDamage and consume one
                // unit; most also raise curEat. For example, id 28 passes -65 and adds 150 to
                // curEat.
                switch (id)
                {
                    case 1:  //knife
                        this.GetComponent<PlayerEquipSystemBark>().equipWeapon(tempItem.id);
                        break;
                    case 2:// ягода брусника
                        MySingletonClass.Instance.soundSystem.playEatSound();
                        GetComponent<PlayerStats>().GetDamage(-100);
                        removeItem(tempItem);
                        break;
                case 3:
                        MySingletonClass.Instance.soundSystem.playEatSound();
                        GetComponent<PlayerStats>().GetDamage(-10);
                        GetComponent<PlayerStats>().curEat = GetComponent<PlayerStats>().curEat + 50;
                        removeItem(tempItem);
                        break;
                    case 4:  //torch
                        // Torch and bucket go into the secondary-item slot and stay in the
                        // inventory.
                        this.GetComponent<PlayerEquipSystemBark>().equipSecondaryItem(PlayerEquipSystemBark.SecondaryItems.Torch);
                        break;
                    case 5: //Banka
                    case 6: //TealBush
                    case 7: //bark_pile
                    case 8: //bark_pile
                        // These ids only open the use warning panel; the item is kept.
                        warningUseDialogBoxPanel.SetActive(true);
                        break;
                    case 11: //shk_tempExample
                        warningUseDialogBoxPanel.SetActive(true);
                        break;


                    case 15: //sharpStick
                        this.GetComponent<PlayerEquipSystemBark>().equipWeapon(tempItem.id);
                        break;
                    case 25: //Мухомор
                        MySingletonClass.Instance.soundSystem.playEatSound();
                        GetComponent<PlayerStats>().GetDamage(-20);
                        GetComponent<PlayerStats>().curEat = GetComponent<PlayerStats>().curEat + 15;
                        removeItem(tempItem);
                        break;
                    case 26: //Бледная поганка
                        MySingletonClass.Instance.soundSystem.playEatSound();
                        GetComponent<PlayerStats>().GetDamage(-15);
                        GetComponent<PlayerStats>().curEat = GetComponent<PlayerStats>().curEat + 30;
                        removeItem(tempItem);
                        break;
                   
                    case 28: //ежевика
                        MySingletonClass.Instance.soundSystem.playEatSound();
                        GetComponent<PlayerStats>().GetDamage(-65);
                        GetComponent<PlayerStats>().curEat = GetComponent<PlayerStats>().curEat + 150;
                        removeItem(tempItem);
                        break;
                    case 29: //soup
                        warningUseDialogBoxPanel.SetActive(true);
                        break;
                    case 30: //ID обычный гриб
                        MySingletonClass.Instance.soundSystem.playEatSound();
                        GetComponent<PlayerStats>().GetDamage(-5);
                        GetComponent<PlayerStats>().curEat = GetComponent<PlayerStats>().curEat + 10;
                        removeItem(tempItem);
                        break;
                    case 31: //ID dog food
                        MySingletonClass.Instance.soundSystem.playEatSound();
                        GetComponent<PlayerStats>().GetDamage(-45);
                        GetComponent<PlayerStats>().curEat = GetComponent<PlayerStats>().curEat + 35;
                        removeItem(tempItem);
                        break;
                
                    case 32: //bucket
                        this.GetComponent<PlayerEquipSystemBark>().equipSecondaryItem(PlayerEquipSystemBark.SecondaryItems.Bucket);
                        break;
                    // An id with no case of its own is treated as placeable: placeItem spawns its
                    // prefab by name, and one unit is taken from the inventory.
                    default:
                        Debug.LogWarning("InventoryDB UseItem default");
                        placeItem(getNameItem(tempItem.id));
                        removeItem(tempItem);
                        break;
                }
            }

        }
        else
        {
            // Reached when useItem is called before any successful setActiveSlot.
            warningNotChooseDialogBoxPanel.SetActive(true);
        }
    }

    /// <summary>
    /// Makes the id saved by the last tryCraftItem call without checking or deducting any
    /// ingredients.
    /// </summary>
    public void ForceCraft( )
    {
        int count = 1;
        if (forceCrafetId == 21) //если крафтим стрелы, их создается 10 штук
            count = 10;

        // Weapons ignore count and are added as a single row with durability 300.
        if (forceCrafetId == 1 || forceCrafetId == 15 ||
            forceCrafetId == 19 || forceCrafetId == 20)
        {
            WeaponInventory tempWeapon = new WeaponInventory();
            tempWeapon.id = forceCrafetId;
            tempWeapon.name = getNameItem(forceCrafetId);
            tempWeapon.durability = 300;
            addWeapon(tempWeapon);

        }
        else
        {
            ContentOfInventory tempItem = new ContentOfInventory();
            tempItem.id = forceCrafetId;
            tempItem.name = getNameItem(forceCrafetId);
            tempItem.count = count;
            tempItem.durability = 300;
            addItem(tempItem);
        }
    }

    /// <summary>
    /// The id is stored before the check, so ForceCraft can still use it after a failed check opens
    /// the warning panel.
    /// </summary>
    public void tryCraftItem(int id)
    {
        forceCrafetId = id;
        
        if (dts.checkTheIngredients(getNameItem(id), GetComponent<PlayerEquipSystemBark>()))
        {
            // Id 21 gives 10 units per craft, the same amount ForceCraft uses.
            if (id==21)
                this.craftItem(id, 10);
            else
                this.craftItem(id, 1);

        }
        else
        {
            warningCraftDialogBoxPanel.SetActive(true);
        }
    }

    /// <summary>
    /// Precondition: a table named by getNameItem(idItem) must hold the recipe, where each row's id
    /// is an ingredient and its count is the amount used.
    /// </summary>
    public void craftItem(int idItem, int countItem)
    {
        List<ContentOfInventory> ingridientsList = dts._connection.Query<ContentOfInventory>("Select * From " + getNameItem(idItem));
        ContentOfInventory tempItem, tInv;
        for (int i = 0; i < ingridientsList.Count; i++)
        {
            // A row with id 9999 is not looked up as an inventory item; its count goes to
            // disTemperature and nothing is deducted for it.
            if (ingridientsList[i].id == 9999)
            {
                GetComponent<PlayerEquipSystemBark>().disTemperature(ingridientsList[i].count);
            }
            else
            {
                // For example, holding 5 with 2 required leaves 3, which is written back as a
                // fresh row object through InsertOrReplace.
                tempItem = dts.getItemWithId(ingridientsList[i].id);
                tempItem.count -= ingridientsList[i].count;
                tInv = new ContentOfInventory();
                tInv.id = tempItem.id;
                tInv.name = tempItem.name;
                tInv.count = tempItem.count;
                tInv.durability = tempItem.durability;
                dts._connection.InsertOrReplace(tInv);
            }

        }

        // The four weapon ids become weapon rows with durability 300; any other id adds countItem
        // units to the item table through addItem.
        switch (idItem)
        {
            case 1:
                WeaponInventory tempWeapon = new WeaponInventory();
                tempWeapon.id = idItem;
                tempWeapon.name = getNameItem(idItem);
                tempWeapon.durability = 300;
                addWeapon(tempWeapon);
                break;
            case 15:
                tempWeapon = new WeaponInventory();
                tempWeapon.id = idItem;
                tempWeapon.name = getNameItem(idItem);
                tempWeapon.durability = 300;
                addWeapon(tempWeapon);
                break;
            case 19:
                tempWeapon = new WeaponInventory();
                tempWeapon.id = idItem;
                tempWeapon.name = getNameItem(idItem);
                tempWeapon.durability = 300;
                addWeapon(tempWeapon);
                break;
            case 20:
                tempWeapon = new WeaponInventory();
                tempWeapon.id = idItem;
                tempWeapon.name = getNameItem(idItem);
                tempWeapon.durability = 300;
                addWeapon(tempWeapon);
                break;

            default:
                tempItem = new ContentOfInventory();
                tempItem.id = idItem;
                tempItem.name = getNameItem(idItem);
                tempItem.count = countItem;
                tempItem.durability = 300;
                addItem(tempItem);
                break;
        }
        // addItem does not rebuild the slots, so this single refresh shows both the deducted
        // ingredients and the new item.
        creatingSlots();
    }

    /// <summary>
    /// Takes one unit, writes an updated copy back with InsertOrReplace and rebuilds the item
    /// slots. When the count reaches 0, the row stays but its slot is hidden.
    /// </summary>
    public void removeItem(ContentOfInventory tempItem)
    {
        tempItem.count -= 1;
        ContentOfInventory tInv = new ContentOfInventory();
        tInv.id = tempItem.id;
        tInv.name = tempItem.name;
        tInv.count = tempItem.count;
        tInv.durability = tempItem.durability;
        dts._connection.InsertOrReplace(tInv);

        creatingSlots();
    }

    /// <summary>
    /// Same one-unit decrement as removeItem, but the slots are not rebuilt; the new count is
    /// returned, e.g. 3 becomes 2. A row for _ID must already exist.
    /// </summary>
    public int refreshItemIcon(int _ID)
    {
        ContentOfInventory tempItem = dts.getItemWithId(_ID);
        tempItem.count -= 1;
        ContentOfInventory tInv = new ContentOfInventory();
        tInv.id = tempItem.id;
        tInv.name = tempItem.name;
        tInv.count = tempItem.count;
        tInv.durability = tempItem.durability;
        dts._connection.InsertOrReplace(tInv);
        return tempItem.count;
    }

    /// <summary>
    /// Deletes the weapon row by the hash set in addWeapon, then rebuilds the item slots.
    /// </summary>
    public void removeWeapon(WeaponInventory tempItem)
    {
         dts._connection.Delete<WeaponInventory>(tempItem.hash);
        creatingSlots();
    }
    public void placeItem(string name)
    {
        // Актуальность переменной айди в InventoryDB смотрим по имени предмета, 
        // так как используем только его для префаба предмета из папки resources
        // из которого создается объект.
        // name в этом котексте рабоает как ID, 
        // не забывать при добавлении нового предмета добавлять в процедуру запроса и в scena! InventoryItem(1).unity
        GameObject temp = Instantiate(Resources.Load("Items/" + name)) as GameObject;

        // The prefab copies this object's rotation and is handed to PlaceItem as placingItem. The
        // cooking pot switches placement on with true; every other item uses the default call.
        temp.transform.rotation = this.transform.rotation;
        SystemsCore.GetComponent<PlaceItem>().placingItem = temp;
        if (name == TypeItem.CookingPot.ToString())
            SystemsCore.GetComponent<PlaceItem>().turnOnSystemPlaceItem(true);
        else
            SystemsCore.GetComponent<PlaceItem>().turnOnSystemPlaceItem();
    }
        /// <summary>
        /// Subtracts 1 from the id to get a TypeItem value, so id 1 maps to 0 and id 41 maps to 40;
        /// values outside 0..40 return null. The returned name selects recipe tables, icons and
        /// Items prefabs.
        /// </summary>
        public string getNameItem(int id)
    {
        TypeItem type = (TypeItem)id - 1;
        Debug.LogWarning(""+type+" "+id.ToString());
        if ((int)type>40 || (int)type<0)
            return null;
        return type.ToString();
    }

}
