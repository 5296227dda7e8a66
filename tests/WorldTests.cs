/*
 * Checks how world objects on the island scene behave: trees, rocks, arrows, cooking pots, beds,
 * death zones, coins and an Allosaurus bite. The tests call trigger and collision handlers
 * directly with SendMessage and advance time with EngineLoop.Run or EngineLoop.Frame. They then
 * read the results through the shared fixture s and PlayerCollider. Within a test the steps run in
 * order, and each assertion depends on the state left by the steps before it.
 */
using UnityEngine;
using Xunit;

public class WorldTests : IslandTest
{
    [Fact]
    public void FelledTreeFallsThenDropsOnTheTerrainAndIsGone()
    {
        TreesScript trunk = s.tree.GetComponent<TreesScript>();
        BoxCollider terrain = s.terrain.GetComponent<BoxCollider>();
        // The first 10-point chop and terrain contact are expected to leave the tree standing,
        // still at y = 2 after half a second.
        trunk.Chopped(10f);
        s.tree.SendMessage("OnTriggerEnter", terrain);
        EngineLoop.Run(0.5f);
        Assert.True(s.tree);
        Assert.Equal(2f, s.tree.transform.position.y);

        // After the second chop the tree falls, ending below y = 1 within half a second.
        trunk.Chopped(40f);
        EngineLoop.Run(0.5f);
        Assert.True(s.tree.transform.position.y < 1f);
        // The fruit drop point is read before the tree is removed, so it can be compared with
        // where the banana spawns.
        Vector3 fruitPoint = trunk.dropTransformFruit[0].position;
        s.tree.SendMessage("OnTriggerEnter", terrain);
        // A frame is advanced because Unity's Destroy takes effect at the end of a frame, and only
        // then does the removed tree compare false.
        EngineLoop.Frame();
        Assert.False(s.tree);
        Assert.Equal(fruitPoint, GameObject.Find("Banana(Clone)").transform.position);
        Assert.NotNull(GameObject.Find("Log(Clone)"));
        Assert.NotNull(GameObject.Find("Branch(Clone)"));
    }

    [Fact]
    public void MinedRockDropsOnceAndAPickupRockIsTheNearestDrop()
    {
        RockScript rock = s.rock.GetComponent<RockScript>();
        // While the player is inside the rock's trigger, the pickup panel shows and the rock is
        // the nearest drop.
        s.rock.SendMessage("OnTriggerEnter", PlayerCollider);
        Assert.True(s.pickUpPanel.activeSelf);
        Assert.Equal(s.rock, s.equip.nearestDrop);
        s.rock.SendMessage("OnTriggerExit", PlayerCollider);
        Assert.False(s.pickUpPanel.activeSelf);

        // Two 50-point hits are expected to remove the rock and spawn one stone at (2.5, 1.6, 0).
        rock.Mined(50f);
        rock.Mined(50f);
        EngineLoop.Frame();
        Assert.False(s.rock);
        Assert.Equal(new Vector3(2.5f, 1.6f, 0f), GameObject.Find("Stone(Clone)").transform.position);
        // Renaming the stone and then finding no other clone shows that only one stone was
        // spawned, not one per hit.
        GameObject.Find("Stone(Clone)").name = "First";
        Assert.Null(GameObject.Find("Stone(Clone)"));
    }

    [Fact]
    public void ArrowFliesAlongTheCameraSlowsSticksAndHurtsACreep()
    {
        GameObject arrow = new GameObject("Arrow", typeof(Rigidbody), typeof(BoxCollider));
        // The extra 90 degrees about X turns the arrow so that it flies along the camera's view.
        arrow.transform.rotation = Camera.main.transform.rotation * Quaternion.Euler(90f, 0f, 0f);
        new GameObject("Tip").transform.SetParent(arrow.transform);
        arrow.AddComponent<ArrowScript>().plu = arrow.transform.GetChild(0);
        EngineLoop.Run(0.5f);
        Rigidbody body = arrow.GetComponent<Rigidbody>();
        // Going about 30 units per second for half a second gives 30 × 0.5 = 15, matching the z
        // range. A speed just under 30 shows the arrow has slowed.
        Assert.InRange(body.velocity.z, 29.9f, 29.9999f);
        Assert.InRange(arrow.transform.position.z, 14f, 15.01f);

        // Hitting the player leaves the arrow free, while hitting a creep sticks it to that creep
        // and takes 20 health, leaving 80.
        arrow.SendMessage("OnCollisionEnter", new Collision { collider = PlayerCollider });
        Assert.False(body.isKinematic);
        GameObject creep = new GameObject("Creep", typeof(BoxCollider), typeof(AnimatorCreeps));
        arrow.SendMessage("OnCollisionEnter", new Collision { collider = creep.GetComponent<BoxCollider>() });
        Assert.True(body.isKinematic);
        Assert.Equal(creep.transform, arrow.transform.parent);
        Assert.False(arrow.GetComponent<BoxCollider>().enabled);
        Assert.Equal(80f, creep.GetComponent<AnimatorCreeps>().currentHeath);
    }

    [Fact]
    public void PotWarmsOnTheFireToItsCapAndBecomesThePlayersPot()
    {
        GameObject pot = new GameObject("Pot", typeof(BoxCollider), typeof(CookingSystem));
        EngineLoop.Frame();
        pot.SendMessage("OnTriggerEnter", s.firePlace.GetComponent<BoxCollider>());
        // Ten seconds at the fire give a temperature of 10, which is one degree per second.
        EngineLoop.Run(10f);
        Assert.Equal(10, pot.GetComponent<CookingSystem>().temperature);
        pot.GetComponent<CookingSystem>().temperature = 299;
        // Starting from 299, three more seconds stop at 300, the cap.
        EngineLoop.Run(3f);
        Assert.Equal(300, pot.GetComponent<CookingSystem>().temperature);
        pot.SendMessage("OnTriggerExit", s.firePlace.GetComponent<BoxCollider>());
        pot.GetComponent<CookingSystem>().temperature = 40;
        // Once out of the fire the pot holds 40, so it does not cool.
        EngineLoop.Run(3f);
        Assert.Equal(40, pot.GetComponent<CookingSystem>().temperature);

        // The player's presence sets the pot as the equipped cooking pot and shows the cooking
        // button; leaving clears both.
        pot.SendMessage("OnTriggerEnter", PlayerCollider);
        Assert.True(s.cookingButton.activeSelf);
        Assert.Equal(pot, s.equip.cookingPot);
        pot.SendMessage("OnTriggerExit", PlayerCollider);
        Assert.False(s.cookingButton.activeSelf);
        Assert.Null(s.equip.cookingPot);
    }

    [Fact]
    public void BedShowsTheSleepIconWhileThePlayerIsInIt()
    {
        GameObject bed = new GameObject("Bed", typeof(BoxCollider), typeof(BedTrigger));
        bed.SendMessage("OnTriggerEnter", PlayerCollider);
        Assert.True(s.sleepIcon.activeSelf);
        bed.SendMessage("OnTriggerExit", PlayerCollider);
        Assert.False(s.sleepIcon.activeSelf);
    }

    [Fact]
    public void DeathZoneKillsThePlayer()
    {
        // Entering the death zone shows the game over panel and freezes time.
        new GameObject("Cliff", typeof(BoxCollider), typeof(DeathZone)).SendMessage("OnTriggerEnter", PlayerCollider);
        Assert.True(s.gameOverPanel.activeSelf);
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void CoinSpinsAndIsTakenWithSound()
    {
        GameObject coin = new GameObject("Coin", typeof(AudioSource), typeof(BoxCollider), typeof(CoinScript));
        coin.GetComponent<CoinScript>().takeCoinSound = new AudioClip();
        EngineLoop.Run(1f);
        // After one second the yaw is 45 degrees, checked to two decimal places.
        Assert.Equal(45f, coin.transform.rotation.eulerAngles.y, 2);

        coin.SendMessage("OnTriggerEnter", PlayerCollider);
        Assert.Equal("1", s.goldText.text);
        Assert.True(coin.GetComponent<AudioSource>().isPlaying);
        Assert.Equal(coin.GetComponent<CoinScript>().takeCoinSound, coin.GetComponent<AudioSource>().clip);
        // The coin is still present after 0.1 seconds but gone by 0.22 seconds, so its removal is
        // delayed by some time between the two.
        EngineLoop.Run(0.1f);
        Assert.True(coin);
        EngineLoop.Run(0.12f);
        Assert.False(coin);
    }

    [Fact]
    public void AllosaurusBitesWhenThePlayerIsNear()
    {
        GameObject allosaurus = new GameObject("Allosaurus", typeof(Animator), typeof(AnimatorCreeps));
        // At z = 5 the bite brings health to 470 and sets isDamageTaken. At z = 7 health stays the
        // same, so the bite's reach ends between these two positions.
        allosaurus.transform.position = new Vector3(0f, 0f, 5f);
        EngineLoop.Frame();
        StateMachineBehaviour bite = new AllosaurusAttack();
        bite.OnStateEnter(allosaurus.GetComponent<Animator>(), new AnimatorStateInfo(), 0);
        Assert.Equal(470f, s.stats.curHealth);
        Assert.True(MySingletonClass.Instance.isDamageTaken);

        allosaurus.transform.position = new Vector3(0f, 0f, 7f);
        bite.OnStateEnter(allosaurus.GetComponent<Animator>(), new AnimatorStateInfo(), 0);
        Assert.Equal(470f, s.stats.curHealth);
    }
}
