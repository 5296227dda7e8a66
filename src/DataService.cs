using System;
using System.Collections.Generic;
using System.IO;
using SQLite4Unity3d;

/*
 * The inventory database, a file beside the program: the item table, the weapon table and one
 * recipe table for each craftable item, named after it.
 * */
public class DataService
{
    public SQLiteConnection _connection;

    /// <summary>
    /// Pairs of an ingredient's id and count. Id 9999 is not an item: its count is the temperature
    /// that the player's cooking pot must have.
    /// </summary>
    private static readonly Dictionary<TypeItem, int[]> recipes = new Dictionary<TypeItem, int[]>
    {
        { TypeItem.Knife, new[] { 9, 1, 10, 1 } },       // a stone, a branch
        { TypeItem.SharpStick, new[] { 10, 1 } },        // a branch
        { TypeItem.Axe, new[] { 9, 2, 10, 1 } },         // 2 stones, a branch
        { TypeItem.PickAxe, new[] { 9, 3, 10, 1 } },     // 3 stones, a branch
        { TypeItem.Arrow, new[] { 10, 1, 9, 1 } },       // a branch, a stone: 10 arrows
        { TypeItem.Soup, new[] { 30, 2, 9999, 100 } },   // 2 mushrooms, the pot at 100 degrees
        { TypeItem.CookingPot, new[] { 9, 3 } },         // 3 stones
        { TypeItem.BonFire, new[] { 10, 3, 7, 1 } }      // 3 branches, a bark pile
    };

    public DataService(string databaseName)
    {
        _connection = new SQLiteConnection(Path.Combine(AppContext.BaseDirectory, databaseName + ".db"));
    }

    /// <summary>
    /// Writes a clean database: a row of count 0 for every item, no weapons, and the recipes.
    /// </summary>
    public void CreateDB()
    {
        _connection.RunInTransaction(() =>
        {
            _connection.DropTable<ContentOfInventory>();
            _connection.DropTable<WeaponInventory>();
            _connection.CreateTable<ContentOfInventory>();
            _connection.CreateTable<WeaponInventory>();
            foreach (TypeItem item in Enum.GetValues(typeof(TypeItem)))
            {
                _connection.Insert(new ContentOfInventory { id = (int)item + 1, name = item.ToString() });
            }
            foreach (KeyValuePair<TypeItem, int[]> recipe in recipes)
            {
                // BonFire is the row class of these tables.
                _connection.Execute("DROP TABLE IF EXISTS " + recipe.Key);
                _connection.Execute("CREATE TABLE " + recipe.Key + " (Id integer primary key not null, Name varchar, count integer, blueprint integer)");
                for (int i = 0; i < recipe.Value.Length; i += 2)
                {
                    _connection.Execute("INSERT INTO " + recipe.Key + " (Id, count) VALUES (?, ?)", recipe.Value[i], recipe.Value[i + 1]);
                }
            }
        });
    }

    /// <summary>
    /// Adds the item's count to that item's row.
    /// </summary>
    public void addItem(ContentOfInventory item)
    {
        ContentOfInventory row = getItemWithId(item.id);
        row.count += item.count;
        _connection.Update(row);
    }

    public void addWeapon(int id, int durability, int hash)
    {
        _connection.InsertOrReplace(new WeaponInventory { id = id, name = ((TypeItem)(id - 1)).ToString(), durability = durability, hash = hash });
    }

    public ContentOfInventory getItemWithId(int id)
    {
        return _connection.Find<ContentOfInventory>(id);
    }

    public WeaponInventory getWeaponWithId(int id)
    {
        return _connection.Table<WeaponInventory>().FirstOrDefault(w => w.id == id);
    }

    /// <summary>
    /// True when the inventory holds every ingredient of the item's recipe and, for a 9999 row,
    /// the player's cooking pot is at that temperature or above.
    /// </summary>
    public bool checkTheIngredients(string itemName, PlayerEquipSystemBark equipSystem)
    {
        foreach (ContentOfInventory ingredient in _connection.Query<ContentOfInventory>("Select * From " + itemName))
        {
            if (ingredient.id == 9999)
            {
                if (equipSystem.cookingPot == null || equipSystem.cookingPot.GetComponent<CookingSystem>().temperature < ingredient.count)
                {
                    return false;
                }
            }
            else if (getItemWithId(ingredient.id).count < ingredient.count)
            {
                return false;
            }
        }
        return true;
    }
}
