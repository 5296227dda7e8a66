using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The scripts share static state (the scene, the clock, the singletons).
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A test on the example's island, after the first frame has started the scripts.
/// </summary>
public abstract class IslandTest
{
    protected readonly IslandScene s = new IslandScene();

    protected IslandTest()
    {
        EngineLoop.Frame();
    }

    protected Collider PlayerCollider => s.player.GetComponent<CharacterController>();

    protected void Give(TypeItem item, int count)
    {
        s.inventory.addItem(new ContentOfInventory { id = (int)item + 1, count = count });
    }

    protected int Count(TypeItem item) => s.inventory.dts.getItemWithId((int)item + 1).count;

    /// <summary>
    /// As the slot's button does: chooses the item, then the use button.
    /// </summary>
    protected void Use(TypeItem item)
    {
        SlotRefenceDB slot = new GameObject("Slot").AddComponent<SlotRefenceDB>();
        slot.itemId = (int)item + 1;
        s.inventory.setActiveSlot(slot);
        s.inventory.useItem();
    }

    /// <summary>
    /// What the container's slots show: icon and count.
    /// </summary>
    public static string Slots(GameObject container)
    {
        return string.Join(", ", container.GetComponentsInChildren<SlotRefenceDB>()
            .Select(slot => slot.transform.GetChild(0).GetComponent<Image>().sprite.name + " " + slot.GetComponentInChildren<Text>().text));
    }

    public static T Field<T>(object target, string name)
    {
        return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
    }
}
