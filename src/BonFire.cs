/*
 * A SQLite4Unity3d table row keyed by Id that holds a name, a count and a blueprint flag.
 */
using SQLite4Unity3d;

public class BonFire
{
    [PrimaryKey]
    public int Id { get; set; }

    public string Name { get; set; }

    public int count { get; set; }

    public bool blueprint { get; set; }

    public override string ToString()
    {
        return $"[ContentOfInventory: Id={Id}, Name={Name},  count={count}, blueprint={blueprint}]";
    }
}
