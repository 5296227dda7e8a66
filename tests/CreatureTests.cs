/*
 * Drives creature scripts frame by frame in a fresh scene, with a Player-tagged object at the
 * origin, and checks the clips they play, where they move and what they break. Each test builds
 * its objects, runs EngineLoop for set spans of game time, then asserts. The physics does no
 * contact detection, so contacts are sent by hand with SendMessage.
 */
using UnityEngine;
using UnityEngine.AI;
using Xunit;

public class CreatureTests
{
    private readonly GameObject player;

    public CreatureTests()
    {
        EngineLoop.NewScene();
        // The Player tag is the one that DragonAI.TagAttack is set to below.
        player = new GameObject("Player") { tag = "Player" };
    }

    /// <summary>
    /// Adds an Animation to owner with one 2-second clip per name, each registered under its own
    /// name so that IsPlaying can be asked by name.
    /// </summary>
    private static Animation Clips(GameObject owner, params string[] names)
    {
        Animation animation = owner.AddComponent<Animation>();
        foreach (string name in names)
        {
            animation.AddClip(new AnimationClip { name = name, length = 2f }, name);
        }
        return animation;
    }

    /// <summary>
    /// Builds a soldier whose Animation sits on a child Model, so the script's clips are found
    /// through that child. The AnimationClip fields carry only names that match the registered
    /// clips. One frame runs so the script has started before the test drives it.
    /// </summary>
    private static TestSoldierAttack Soldier()
    {
        GameObject soldier = new GameObject("Soldier", typeof(AudioSource), typeof(CharacterController));
        GameObject model = new GameObject("Model");
        model.transform.SetParent(soldier.transform);
        Clips(model, "Idle", "Walk", "Attack");
        TestSoldierAttack attack = soldier.AddComponent<TestSoldierAttack>();
        attack.a_Idle = new AnimationClip { name = "Idle" };
        attack.a_Walk = new AnimationClip { name = "Walk" };
        attack.a_Attack = new AnimationClip { name = "Attack" };
        attack.a_AttackSpeed = 2f;
        EngineLoop.Frame();
        return attack;
    }

    [Fact]
    public void DragonJumpsFliesToThePlayerAttacksThenFliesToItsPointAndSleeps()
    {
        GameObject dragon = new GameObject("Dragon");
        // The dragon starts 20 units from the player, inside reactionDistance 30, so the test
        // expects it to react on the first frame.
        dragon.transform.position = new Vector3(0f, 0f, 20f);
        Animation animation = Clips(dragon, "Idle", "Fly", "Attack", "Death", "Jump", "Landing", "Sleep");
        DragonAI ai = dragon.AddComponent<DragonAI>();
        ai.TagAttack = "Player";
        ai.moveSpeed = 5;
        ai.rotationSpeed = 5;
        ai.reactionDistance = 30;
        ai.objPoint = new GameObject("Point");
        ai.objPoint.transform.position = new Vector3(0f, 0f, 60f);
        // Each clip field is named a_ plus the clip name, so reflection fills all seven.
        foreach (string clip in new[] { "Idle", "Fly", "Attack", "Death", "Jump", "Landing", "Sleep" })
        {
            typeof(DragonAI).GetField("a_" + clip).SetValue(ai, new AnimationClip { name = clip });
        }

        EngineLoop.Frame();
        Assert.True(animation.IsPlaying("Jump"));
        EngineLoop.Run(1f);
        Assert.True(animation.IsPlaying("Fly"));
        Assert.InRange(Vector3.Distance(dragon.transform.position, player.transform.position), 3f, 19f);
        EngineLoop.Run(5f);
        Assert.True(animation.IsPlaying("Attack"));
        Assert.True(Vector3.Distance(dragon.transform.position, player.transform.position) < 3f);

        // Moving the player 100 units away puts it far beyond reactionDistance, and the dragon is
        // expected to return to objPoint, 60 units along z.
        player.transform.position = new Vector3(0f, 0f, -100f);
        EngineLoop.Run(13f);
        Assert.True(Vector3.Distance(dragon.transform.position, ai.objPoint.transform.position) <= 1f);
        Assert.True(animation.IsPlaying("Landing"));
        // Landing is a 2-second clip, so 2.5 seconds later it is expected to have ended, with
        // Sleep playing and nothing left queued.
        EngineLoop.Run(2.5f);
        Assert.True(animation.IsPlaying("Sleep"));
        Assert.Empty(animation.queue);
    }

    [Fact]
    public void PatrolWalksItsPointsInALoop()
    {
        // A NavMeshAgent holds a new destination as pending and moves only from the frame after,
        // walking straight at speed 3.5. Point A is 5 units away, so reaching it takes about 1.43
        // seconds.
        GameObject guard = new GameObject("Guard", typeof(NavMeshAgent));
        Patrol patrol = guard.AddComponent<Patrol>();
        patrol.points = new[] { new GameObject("A").transform, new GameObject("B").transform };
        patrol.points[0].position = new Vector3(0f, 0f, 5f);
        patrol.points[1].position = new Vector3(5f, 0f, 5f);
        GameObject idle = new GameObject("Idle", typeof(NavMeshAgent));
        idle.transform.position = new Vector3(3f, 0f, 3f);
        // A patrol with no points is expected to leave its agent standing at (3, 0, 3).
        idle.AddComponent<Patrol>().points = new Transform[0];
        EngineLoop.Frame();
        Assert.Equal(patrol.points[0].position, guard.GetComponent<NavMeshAgent>().destination);
        EngineLoop.Run(1.4f);
        Assert.Equal(patrol.points[1].position, guard.GetComponent<NavMeshAgent>().destination);
        // B lies 5 units from A along x, so an x of 3 to 4.5 with A as the destination expects the
        // switch back to A shortly before the guard reaches B.
        EngineLoop.Run(1.4f);
        Assert.Equal(patrol.points[0].position, guard.GetComponent<NavMeshAgent>().destination);
        Assert.InRange(guard.transform.position.x, 3f, 4.5f);
        Assert.Equal(new Vector3(3f, 0f, 3f), idle.transform.position);
    }

    [Fact]
    public void SoldierClipsFollowTheControllerAndAnAttackPlaysOnce()
    {
        TestSoldierAttack soldier = Soldier();
        Animation animation = soldier.GetComponentInChildren<Animation>();
        // Move sets the controller's velocity to motion divided by Time.deltaTime. A step
        // therefore gives a nonzero velocity and Walk, and a zero step gives zero velocity and
        // Idle.
        soldier.GetComponent<CharacterController>().Move(new Vector3(0f, 0f, 0.1f));
        EngineLoop.Frame();
        Assert.True(animation.IsPlaying("Walk"));
        soldier.GetComponent<CharacterController>().Move(Vector3.zero);
        EngineLoop.Frame();
        Assert.True(animation.IsPlaying("Idle"));

        soldier.Attack();
        // The attack is expected to end between 0.9 and 1.1 seconds, which fits a 2-second clip at
        // a_AttackSpeed 2. One more frame lets Idle take over.
        EngineLoop.Run(0.9f);
        Assert.True(animation.IsPlaying("Attack"));
        Assert.Equal(TestSoldierAttack.HeroState.attack, soldier._heroStat);
        EngineLoop.Run(0.2f);
        Assert.Equal(TestSoldierAttack.HeroState.idle, soldier._heroStat);
        EngineLoop.Frame();
        Assert.True(animation.IsPlaying("Idle"));
    }

    [Fact]
    public void FourWeaponHitsWhileAttackingBreakABushIntoAStick()
    {
        TestSoldierAttack soldier = Soldier();
        GameObject sword = new GameObject("Sword", typeof(BoxCollider)) { tag = "weapon" };
        sword.transform.SetParent(soldier.transform);
        GameObject bush = new GameObject("Bush", typeof(BoxCollider));
        bush.AddComponent<Vegetation>().stickPrefab = new GameObject("Stick");
        EngineLoop.Frame();
        // Weapon hits before Attack is called are expected to leave the bush whole.
        for (int i = 0; i < 4; i++)
        {
            bush.SendMessage("OnTriggerEnter", sword.GetComponent<BoxCollider>());
        }
        Assert.Null(GameObject.Find("Stick(Clone)"));

        // Four hits during the attack break the bush: a Stick clone appears, and after the frame
        // the destroyed bush compares as false.
        soldier.Attack();
        for (int i = 0; i < 4; i++)
        {
            bush.SendMessage("OnTriggerEnter", sword.GetComponent<BoxCollider>());
        }
        EngineLoop.Frame();
        Assert.NotNull(GameObject.Find("Stick(Clone)"));
        Assert.False(bush);
    }
}
