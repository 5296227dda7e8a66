/*
 * Checks the island inventory: adding items and weapons, showing them in slots, using, crafting,
 * cooking and naming ids. Items go in through Give and Use, which turn a TypeItem into its id as
 * the enum value plus one. Results are read back from the data tables, the slot texts and the
 * warning panels.
 */
using UnityEngine;
using Xunit;

public class InventoryTests : IslandTest
{
    [Fact]
    public void TakenItemsAndWeaponsFillTheTablesAndTheSlots()
    {
        // Two gifts of the same item add up in one entry: 2 plus 3 gives 5.
        Give(TypeItem.Stone, 2);
        Give(TypeItem.Stone, 3);
        s.inventory.addWeapon(new WeaponInventory { id = 19, durability = 300 });
        Assert.Equal(5, Count(TypeItem.Stone));
        Assert.Equal("Axe", s.inventory.dts.getWeaponWithId(19).name);
        Assert.True(s.soundSystem.GetComponent<AudioSource>().isPlaying);

        // Slots and the button scale are expected to settle over time. The button is at two thirds
        // size at 0.6 seconds and back to full size one second later.
        EngineLoop.Run(0.6f);
        Assert.Equal("Stone 5", Slots(s.containerInventory));
        Assert.Equal(Vector3.one / 1.5f, s.inventory.buttonInv.transform.localScale);
        s.inventory.creatingWeaponSlots();
        s.inventory.creatingCookingSlots();
        EngineLoop.Run(1f);
        // A weapon slot shows its icon with an empty count, hence the trailing space.
        Assert.Equal("Axe ", Slots(s.containerInventory));
        Assert.Equal("Stone 5", Slots(s.containerCooking));
        Assert.Equal(Vector3.one, s.inventory.buttonInv.transform.localScale);
    }

    [Fact]
    public void UsingItemsEatsEquipsWarnsOrPlaces()
    {
        s.stats.curHealth = 400f;
        s.stats.curEat = 100f;
        // One mushroom is expected to add 5 health and 10 food: 400 becomes 405 and 100 becomes
        // 110.
        Give(TypeItem.Mushroom, 2);
        Use(TypeItem.Mushroom);
        Assert.Equal(405f, s.stats.curHealth);
        Assert.Equal(110f, s.stats.curEat);
        Assert.Equal(1, Count(TypeItem.Mushroom));

        Use(TypeItem.Torch);
        Assert.Equal("Torch(Clone)", s.equip.secondaryItemEquiped.name);
        s.inventory.addWeapon(new WeaponInventory { id = 20, durability = 300 });
        Use(TypeItem.PickAxe);
        Assert.Equal("PickAxe", s.equip.weaponEquiped.GetComponent<DB_Item>().nameRes);
        Use(TypeItem.Jar);
        Assert.True(s.warningUse.activeSelf);

        Give(TypeItem.CookingPot, 1);
        Use(TypeItem.CookingPot);
        GameObject pot = GameObject.Find("CookingPot(Clone)");
        // The placed pot is expected 2 units along z, with a CookingSystem, and the pot item is
        // spent.
        Assert.Equal(new Vector3(0f, 0f, 2f), pot.transform.position);
        Assert.NotNull(pot.GetComponent<CookingSystem>());
        Assert.Equal(0, Count(TypeItem.CookingPot));
    }

    [Fact]
    public void UseWithoutAChosenItemWarnsAndABadIdKeepsTheChoice()
    {
        s.inventory.useItem();
        Assert.True(s.warningNotChoose.activeSelf);

        Use(TypeItem.Axe);
        Assert.Null(s.equip.weaponEquiped);
        // A fresh slot with no itemId set does not replace the chosen Axe, whose id is 19.
        s.inventory.setActiveSlot(new GameObject().AddComponent<SlotRefenceDB>());
        Assert.Equal(19, s.inventory.activeId);
    }

    [Fact]
    public void CraftingUsesTheRecipeAndForceCraftSkipsIt()
    {
        Give(TypeItem.Branch, 2);
        Give(TypeItem.Stone, 4);
        // The stone count falling from 4 to 3 shows that the arrow recipe, id 21, takes one stone.
        // The axe then leaves one stone and no branches, and the slots show 10 arrows.
        s.inventory.tryCraftItem(21);
        Assert.Equal(3, Count(TypeItem.Stone));
        s.inventory.tryCraftItem(19);
        EngineLoop.Run(0.5f);
        Assert.Equal("Stone 1, Arrow 10", Slots(s.containerInventory));
        Assert.Equal(300, s.inventory.dts.getWeaponWithId(19).durability);

        s.inventory.tryCraftItem(20);
        Assert.True(s.warningCraft.activeSelf);
        Assert.Null(s.inventory.dts.getWeaponWithId(20));
        // ForceCraft is expected to make the PickAxe that tryCraftItem(20) refused, leaving the
        // stone count at 1.
        s.inventory.ForceCraft();
        Assert.Equal("PickAxe", s.inventory.dts.getWeaponWithId(20).name);
        Assert.Equal(1, Count(TypeItem.Stone));

        Give(TypeItem.Branch, 1);
        // Weapon 1 uses up the last stone and branch.
        s.inventory.tryCraftItem(1);
        Assert.Equal(300, s.inventory.dts.getWeaponWithId(1).durability);
        Assert.Equal(0, Count(TypeItem.Stone) + Count(TypeItem.Branch));
        s.warningCraft.SetActive(false);
        s.inventory.tryCraftItem(15);
        Assert.True(s.warningCraft.activeSelf);
    }

    [Fact]
    public void DishNeedsThePotAtItsTemperatureAndCoolsIt()
    {
        Give(TypeItem.Mushroom, 4);
        // Without a cooking pot, soup recipe 29 is refused.
        s.inventory.tryCraftItem(29);
        Assert.True(s.warningCraft.activeSelf);

        GameObject pot = new GameObject("Pot", typeof(BoxCollider), typeof(CookingSystem));
        s.equip.cookingPot = pot;
        pot.GetComponent<CookingSystem>().temperature = 99;
        // At 99 degrees nothing is cooked. At 120 the soup takes 2 mushrooms and the pot drops by
        // 100, to 20.
        s.inventory.tryCraftItem(29);
        Assert.Equal(0, Count(TypeItem.Soup));

        pot.GetComponent<CookingSystem>().temperature = 120;
        s.inventory.tryCraftItem(29);
        Assert.Equal(1, Count(TypeItem.Soup));
        Assert.Equal(2, Count(TypeItem.Mushroom));
        Assert.Equal(20, pot.GetComponent<CookingSystem>().temperature);
    }

    [Fact]
    public void ItemNamesFollowTheIdsWithinTheirRange()
    {
        Assert.Equal("Arrow", s.inventory.getNameItem(21));
        // Ids 0 and 42 lie outside the named range and give null.
        Assert.Null(s.inventory.getNameItem(0));
        Assert.Null(s.inventory.getNameItem(42));
    }
}
