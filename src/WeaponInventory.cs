using SQLite4Unity3d;

/// <summary>
/// A row of the weapon table: one weapon each, keyed by its hash.
/// </summary>
public class WeaponInventory
{
    public int id { get; set; }

    public string name { get; set; }

    public int durability { get; set; }

    [PrimaryKey]
    public int hash { get; set; }
}
