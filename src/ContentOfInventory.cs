using SQLite4Unity3d;

/// <summary>
/// A row of the item table, and of a recipe table: an ingredient's id and count.
/// </summary>
public class ContentOfInventory
{
    [PrimaryKey]
    public int id { get; set; }

    public string name { get; set; }

    public int count { get; set; }

    public int durability { get; set; }
}
