// A short session on the island, played as a player would, on the stand-in engine. What the
// screen shows goes to standard output; the scripts' Debug lines go to standard error.
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

IslandScene scene = new IslandScene();
// In this engine an ad is ready only after Initialize, so without this call the ad shown at the
// end would fail.
Advertisement.Initialize("island", true);
EngineLoop.Frame();
Show("The game starts");

// An id is the enum value plus one: Stone 8 gives id 9 and Branch 9 gives id 10, the ids the
// recipes list. 3 stones and 2 branches cover the axe's 2 stones and 1 branch.
scene.inventory.addItem(new ContentOfInventory { id = (int)TypeItem.Stone + 1, count = 3 });
scene.inventory.addItem(new ContentOfInventory { id = (int)TypeItem.Branch + 1, count = 2 });
scene.inventory.addItem(new ContentOfInventory { id = (int)TypeItem.Lingonberry + 1, count = 2 });
scene.inventory.creatingSlots();
EngineLoop.Run(1.5f);
Show("Picked up stones, branches and lingonberries");

// Axe is 18, so the id asked for is 19.
scene.inventory.tryCraftItem((int)TypeItem.Axe + 1);
EngineLoop.Run(0.5f);
Show("Crafted an axe");

scene.inventory.creatingWeaponSlots();
EngineLoop.Frame();
Use(TypeItem.Axe);
Show("Took the axe in hand");

TreesScript trunk = scene.tree.GetComponent<TreesScript>();
// Swings, then lets 0.6 s of game time pass, and repeats until the trunk reports that it has
// dropped.
while (!trunk.isDroped)
{
    scene.attack.AttackButtonClick();
    EngineLoop.Run(0.6f);
}
Show("Chopped the tree");
// Frames run until the tree's centre is at y = 0.5 or lower, then its trigger with the terrain's
// collider is sent by hand.
while (scene.tree.transform.position.y > 0.5f)
{
    EngineLoop.Frame();
}
scene.tree.SendMessage("OnTriggerEnter", scene.terrain.GetComponent<BoxCollider>());
EngineLoop.Frame();
// Drops are found by name, since Unity names an instantiated copy after its prefab with (Clone)
// added. Where keeps only the names whose object was found.
System.Console.WriteLine("   The tree fell; on the ground: " + string.Join(", ", new[] { "Log", "Branch", "Banana" }.Where(d => GameObject.Find(d + "(Clone)"))));

scene.inventory.creatingSlots();
EngineLoop.Run(0.5f);
Use(TypeItem.Lingonberry);
EngineLoop.Run(0.5f);
Show("Ate a lingonberry");

scene.player.SendMessage("OnTriggerEnter", scene.firePlace.GetComponent<BoxCollider>());
EngineLoop.Run(10f);
Show("Warmed up by the fire for 10 s");

scene.ads.ShowRewardedAd();
Show("Watched an ad for gold");

// Picks the first inventory slot whose item id is the item's value plus one, makes it the active
// slot, then uses it. First throws when no slot holds the item.
void Use(TypeItem item)
{
    Transform slots = scene.containerInventory.transform;
    SlotRefenceDB slot = Enumerable.Range(0, slots.childCount).Select(i => slots.GetChild(i).GetComponent<SlotRefenceDB>()).First(s => s.itemId == (int)item + 1);
    scene.inventory.setActiveSlot(slot);
    scene.inventory.useItem();
}

// Prints the game time, the three bars as percentages, each slot's icon name and count, the weapon
// in hand, the target indicator, and the names of the active panels, or none.
void Show(string step)
{
    Transform slots = scene.containerInventory.transform;
    System.Console.WriteLine($"-- {step} (t = {Time.time:F1} s)");
    System.Console.WriteLine($"   Health {scene.hpBar.fillAmount:P0}  Food {scene.eatBar.fillAmount:P0}  Warmth {scene.warmBar.fillAmount:P0}  Gold {scene.goldText.text}  Arrows {scene.arrowCounter.text}");
    System.Console.WriteLine("   Inventory: " + string.Join(", ", Enumerable.Range(0, slots.childCount).Select(i => slots.GetChild(i))
        .Select(s => s.GetChild(0).GetComponent<Image>().sprite.name + " " + s.GetComponentInChildren<Text>().text)));
    GameObject weapon = scene.equip.weaponEquiped;
    // Unity's bool conversion treats a missing or destroyed weapon as false.
    System.Console.WriteLine("   In hand: " + (weapon ? weapon.GetComponent<DB_Item>().nameRes : "nothing") + $"   Target: {scene.indicatorText.text} {scene.indicator.value:P0}");
    GameObject[] panels = { scene.gameOverPanel, scene.warningUse, scene.warningCraft, scene.warningNotChoose, scene.warningAds, scene.sleepIcon, scene.cookingButton, scene.pickUpPanel };
    System.Console.WriteLine("   Panels: " + string.Join(", ", panels.Where(p => p.activeSelf).Select(p => p.name).DefaultIfEmpty("none")));
}
