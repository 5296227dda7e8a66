/*
 * Runs the player scripts on the island: weapon wear, the per-second hunger and warmth tick,
 * damage and death, gold saving and loading, and melee and ranged attacks. Each test changes stats
 * or the scene, advances game time through EngineLoop, then checks the stats, the data tables and
 * the UI they write to.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayerTests : IslandTest
{
    [Fact]
    public void WeaponWearsInTheTableAndBreaksAtZero()
    {
        // A durability of 10 drops by 4, to 6, in the weapon table. A further 6 reaches zero,
        // which removes the entry and destroys the equipped object by the next frame.
        s.inventory.addWeapon(new WeaponInventory { id = 19, durability = 10 });
        s.equip.equipWeapon(19);
        Assert.Equal("Axe", s.equip.weaponEquiped.GetComponent<DB_Item>().nameRes);
        Assert.Equal(s.equip.weaponBox.transform, s.equip.weaponEquiped.transform.parent);

        s.equip.desDurability(4);
        Assert.Equal(6, s.inventory.dts.getWeaponWithId(19).durability);
        GameObject axe = s.equip.weaponEquiped;
        s.equip.desDurability(6);
        EngineLoop.Frame();
        Assert.Null(s.inventory.dts.getWeaponWithId(19));
        // The == comparison uses the engine object's equality, under which a destroyed object
        // counts as null.
        Assert.True(axe == null);
        // Wearing a weapon with nothing equipped is expected not to throw.
        s.equip.desDurability(6);

        s.equip.cookingPot = new GameObject("Pot", typeof(CookingSystem));
        s.equip.cookingPot.GetComponent<CookingSystem>().temperature = 50;
        // disTemperature lowers the pot's temperature by its argument: 50 becomes 30.
        s.equip.disTemperature(20);
        Assert.Equal(30, s.equip.cookingPot.GetComponent<CookingSystem>().temperature);
    }

    [Fact]
    public void EverySecondHungerFallsAndWarmthFollowsFireRainAndNight()
    {
        // Over 9.9 seconds hunger falls to 490 of a 500 maximum, which the bar shows as 0.98.
        EngineLoop.Run(9.9f);
        Assert.Equal(490f, s.stats.curEat);
        Assert.Equal(360f, s.stats.curWarmLevel);
        Assert.Equal(490f / 500f, s.eatBar.fillAmount);

        // Triggers are sent by hand. A second beside the fire raises warmth by 6, rain at night
        // lowers it by 3, and being inside as well cuts the loss to 1.
        s.player.SendMessage("OnTriggerEnter", s.firePlace.GetComponent<BoxCollider>());
        EngineLoop.Run(1f);
        Assert.Equal(366f, s.stats.curWarmLevel);
        s.player.SendMessage("OnTriggerExit", s.firePlace.GetComponent<BoxCollider>());
        s.rain.isRain = true;
        MySingletonClass.Instance.isNight = true;
        EngineLoop.Run(1f);
        Assert.Equal(363f, s.stats.curWarmLevel);
        MySingletonClass.Instance.isPlayerInside = true;
        EngineLoop.Run(1f);
        Assert.Equal(362f, s.stats.curWarmLevel);
    }

    [Fact]
    public void WarmthAndHungerLimitsCostHealth()
    {
        // At the warmth cap of 700 with food below zero, health is expected to lose 2 per second.
        // Warmth at 0 is lifted to 1 and costs another 2 health.
        s.stats.curWarmLevel = 700f;
        s.stats.curEat = -5f;
        EngineLoop.Run(1f);
        Assert.Equal(700f, s.stats.curWarmLevel);
        Assert.Equal(-2f, s.stats.curEat);
        Assert.Equal(498f, s.stats.curHealth);
        s.stats.curWarmLevel = 0f;
        EngineLoop.Run(1f);
        Assert.Equal(1f, s.stats.curWarmLevel);
        Assert.Equal(496f, s.stats.curHealth);
    }

    [Fact]
    public void DamageFlashesHealIsCappedDeathStopsTime()
    {
        // GetDamage returns true while the player lives. Damage of 100 leaves 400 of 500, a bar of
        // 0.8, and an indicator partway faded after half a second.
        Assert.True(s.stats.GetDamage(100));
        EngineLoop.Run(0.5f);
        Assert.InRange(s.damageIndicator.color.a, 0.05f, 0.99f);
        Assert.Equal(0.8f, s.hpBar.fillAmount);
        // Negative damage heals, capped at 500.
        s.stats.GetDamage(-1000);
        Assert.Equal(500f, s.stats.curHealth);

        // A PosX key marks a saved game. A lethal hit is expected to delete it, show the game over
        // panel, stop time and reset health to 500.
        PlayerPrefs.SetInt("PosX", 1);
        Assert.False(s.stats.GetDamage(500));
        Assert.True(s.gameOverPanel.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Assert.False(PlayerPrefs.HasKey("PosX"));
        Assert.Equal(500f, s.stats.curHealth);
        s.stats.swapGameOver();
        Assert.False(MySingletonClass.Instance.isGameOver);
    }

    [Fact]
    public void GoldShowsOnItsBarAndASavedGameLoadsIt()
    {
        s.stats.AddGold(7);
        Assert.Equal("7", s.goldText.text);
        s.stats.curHealth = 300f;
        s.stats.crystalValue = 3;
        // With PosX set, the new PlayerStats loads health 300 and crystals 3 on its first frame.
        s.stats.saveGoldAndCrystalValue();
        PlayerPrefs.SetInt("PosX", 1);

        PlayerStats loaded = new GameObject("Loaded").AddComponent<PlayerStats>();
        loaded.goldBarText = s.goldText;
        // The loaded stats need bar images to fill: eat and warmth share hpBar, and the gold text
        // is cleared so the reload can be seen.
        loaded.eatImage = loaded.warmImage = s.hpBar;
        loaded.hpImage = new GameObject("HP").AddComponent<Image>();
        s.goldText.text = "";
        EngineLoop.Frame();
        Assert.Equal(300f, loaded.curHealth);
        Assert.Equal(3, loaded.crystalValue);
        Assert.Equal(0.6f, loaded.hpImage.fillAmount);
        Assert.Equal("7", s.goldText.text);
    }

    [Fact]
    public void MeleeChopsWithinReachWearsTheWrongToolTwiceAndIgnoresFastClicks()
    {
        s.inventory.addWeapon(new WeaponInventory { id = 20, durability = 300 });
        // The PickAxe, id 20, hits the tree. The second click comes too soon and is ignored, so
        // the tree loses 4 and is left at 46, shown as 0.92 of its bar. The wrong tool wears by 6.
        s.equip.equipWeapon(20);
        s.attack.AttackButtonClick();
        s.attack.AttackButtonClick();
        EngineLoop.Run(0.6f);
        Assert.Equal(46f, s.tree.GetComponent<TreesScript>().curHP);
        Assert.Equal(294, s.inventory.dts.getWeaponWithId(20).durability);
        Assert.Equal("Tree", s.indicatorText.text);
        Assert.Equal(0.92f, s.indicator.value);
        Assert.Contains(s.soundSystem.chopTreeSound, s.soundSystem.GetComponent<AudioSource>().oneShots);

        // Turning 90 degrees about y faces the player along +x, toward the rock. The right tool
        // wears only 3.
        s.player.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
        s.attack.AttackButtonClick();
        EngineLoop.Run(0.6f);
        Assert.Equal(46f, s.rock.GetComponent<RockScript>().curHP);
        Assert.Equal(291, s.inventory.dts.getWeaponWithId(20).durability);
        Assert.Equal("Rock", s.indicatorText.text);

        // With the rock moved beyond reach, a click leaves its health unchanged.
        s.rock.transform.position = new Vector3(4f, 1.6f, 0f);
        s.attack.AttackButtonClick();
        EngineLoop.Run(0.5f);
        Assert.Equal(46f, s.rock.GetComponent<RockScript>().curHP);
    }

    [Fact]
    public void MeleeHurtsCreepsAndTintsBushesBeforeChopping()
    {
        // Any object whose TypeHolder names it Creep is hurt, left at 96 health, and may then
        // attack back.
        GameObject cow = new GameObject("Cow", typeof(BoxCollider), typeof(TypeHolder), typeof(AnimatorCreeps));
        cow.transform.position = new Vector3(0f, 1.6f, 1f);
        cow.GetComponent<TypeHolder>().nameObject = "Creep";
        cow.GetComponent<AnimatorCreeps>()._animals = AnimatorCreeps.Animal.Cow;
        s.attack.AttackButtonClick();
        EngineLoop.Run(0.6f);
        Assert.Equal(96f, cow.GetComponent<AnimatorCreeps>().currentHeath);
        Assert.True(cow.GetComponent<AnimatorCreeps>().isCanAttack);
        Assert.Equal("Creep", s.indicatorText.text);

        // Renamed Bush, the same object flashes red briefly and takes 4 damage like a tree.
        cow.GetComponent<TypeHolder>().nameObject = "Bush";
        cow.AddComponent<Renderer>();
        cow.AddComponent<TreesScript>();
        s.attack.AttackButtonClick();
        EngineLoop.Run(0.32f);
        Assert.Equal(Color.red, cow.GetComponent<Renderer>().material.color);
        EngineLoop.Run(0.2f);
        Assert.Equal(Color.white, cow.GetComponent<Renderer>().material.color);
        Assert.Equal(46f, cow.GetComponent<TreesScript>().curHP);
    }

    [Fact]
    public void RangedShotSpendsAnArrowAtTheWeaponBox()
    {
        // A ranged shot sets RangeAttack to 1, clears it after about a second and spawns the arrow
        // at the weapon box. Spending the only arrow turns the counter red at 0.
        Give(TypeItem.Arrow, 1);
        s.attack.isRanged = true;
        s.attack.AttackButtonClick();
        EngineLoop.Run(0.5f);
        Assert.Equal(1, s.player.GetComponent<Animator>().GetInteger("RangeAttack"));
        EngineLoop.Run(0.6f);
        Assert.Equal(0, s.player.GetComponent<Animator>().GetInteger("RangeAttack"));
        Assert.Equal(s.equip.weaponBox.transform.position, GameObject.Find("Arrow(Clone)").transform.position);
        Assert.Equal(0, Count(TypeItem.Arrow));
        Assert.Equal("0", s.arrowCounter.text);
        Assert.Equal(Color.red, s.arrowCounter.color);
    }
}
