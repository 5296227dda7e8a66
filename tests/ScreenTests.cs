/*
 * Checks single scripts in an empty scene: day and night lighting, fades, the FPS label, holding
 * items, UI toggles and scaling, forced local poses, mesh combining and visibility switching. Each
 * test adds a script to a new object, runs frames or sends messages, then reads back the object's
 * state.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ScreenTests
{
    public ScreenTests()
    {
        EngineLoop.NewScene();
    }

    [Fact]
    public void LightDimsByNightThenBrightensByDayFlippingEvery300Seconds()
    {
        Light lamp = new GameObject("Lamp", typeof(Light), typeof(turnOffLight)).GetComponent<Light>();
        // Intensity dims toward about -0.5 over the first 300 seconds, then climbs again after the
        // flip.
        EngineLoop.Run(299f);
        Assert.InRange(lamp.intensity, -0.5f, -0.49f);
        EngineLoop.Run(10f);
        Assert.InRange(lamp.intensity, -0.49f, -0.45f);
    }

    [Fact]
    public void FadeSetsItsDirectionAndCoreStepsItsAlpha()
    {
        Fading fading = new GameObject("Fade").AddComponent<Fading>();
        // BeginFade(1) is expected to return 0.8 and set fadeDir to 1. A loaded level turns
        // fadeDir to -1.
        Assert.Equal(0.8f, fading.BeginFade(1));
        Assert.Equal(1, IslandTest.Field<int>(fading, "fadeDir"));
        fading.SendMessage("OnLevelWasLoaded");
        Assert.Equal(-1, IslandTest.Field<int>(fading, "fadeDir"));

        Core core = new GameObject("Core").AddComponent<Core>();
        EngineLoop.Frame();
        // One frame lowers Core's alpha from 1 by 0.8 times 0.02, to 0.984.
        Assert.Equal(1f - 0.8f * 0.02f, IslandTest.Field<float>(core, "alpha"), 5);
        core.BeginFade(1);
        core.setFade();
        Assert.Equal(-1, IslandTest.Field<int>(core, "fadeDir"));
    }

    [Fact]
    public void FpsLabelShowsTheRatesOrPause()
    {
        // Console output is process-wide, so it is captured and then restored in finally, even
        // when an assertion fails.
        TextWriter console = System.Console.Out;
        StringWriter shown = new StringWriter();
        System.Console.SetOut(shown);
        try
        {
            new GameObject("FPS").AddComponent<FPSDisplay>();
            EngineLoop.Run(0.5f);
            // Half a second of frames is expected to show 50 for every rate. With timeScale at
            // 0.5, the label is expected to end with Pause.
            Assert.Contains("avFPS 50 minFPS 50 maxFPS 50 FPS :50", shown.ToString());
            Time.timeScale = 0.5f;
            EngineLoop.Run(1.5f);
            Assert.EndsWith("Pause" + System.Environment.NewLine, shown.ToString());
        }
        finally
        {
            System.Console.SetOut(console);
        }
    }

    [Fact]
    public void HandHoldsOneItemAtATimeAndUnequipRemovesIt()
    {
        InitWeapon hand = new GameObject("Hand").AddComponent<InitWeapon>();
        // While the sword is held the torch is refused, so the sword's clone is the only child.
        hand.EquipWeapon(new GameObject("Sword"));
        hand.EquipTorch(new GameObject("Torch"));
        Assert.Equal(1, hand.transform.childCount);
        Assert.Equal("Sword(Clone)", hand.transform.GetChild(0).gameObject.name);
        // Unequipping removes the held item by the next frame. The original Torch is then found by
        // name and its clone equipped.
        hand.UnEquipTorch();
        EngineLoop.Frame();
        hand.EquipTorch(GameObject.Find("Torch"));
        Assert.Equal("Torch(Clone)", hand.transform.GetChild(0).gameObject.name);
        Assert.Equal(1, hand.transform.childCount);
    }

    [Fact]
    public void CanvasToggleFlipsTheCanvas()
    {
        GameObject ui = new GameObject("Canvas", typeof(RectTransform), typeof(Canvas), typeof(disableEnableObject));
        // After the first frame the canvas is off, and disEnObject switches it back on.
        EngineLoop.Frame();
        Assert.False(ui.GetComponent<Canvas>().enabled);
        ui.GetComponent<disableEnableObject>().disEnObject();
        Assert.True(ui.GetComponent<Canvas>().enabled);
    }

    [Fact]
    public void ReferenceResolutionFollowsTheScreen()
    {
        CanvasScaler scaler = new GameObject("Canvas", typeof(CanvasScaler), typeof(ScaleUI)).GetComponent<CanvasScaler>();
        // Each frame copies the screen size into the scaler's reference resolution.
        Screen.SetResolution(800, 600, false);
        EngineLoop.Frame();
        Assert.Equal(new Vector2(800f, 600f), scaler.referenceResolution);
        Screen.SetResolution(1920, 1080, false);
        EngineLoop.Frame();
        Assert.Equal(new Vector2(1920f, 1080f), scaler.referenceResolution);
    }

    [Fact]
    public void LocalPoseIsForcedOnlyWhereItsFlagIsOn()
    {
        remakeLocalCoor pose = new GameObject("Pose").AddComponent<remakeLocalCoor>();
        pose.x = 1f;
        pose.y = 2f;
        pose.z = 3f;
        pose.ay = 1f;
        pose.isCanChangelocalPos = true;
        // Only the position flag is on, so the local position becomes (1, 2, 3) and the rotation
        // stays identity. With the rotation flag on as well, ay = 1 gives the rotation (0, 1, 0,
        // 0).
        EngineLoop.Frame();
        Assert.Equal(new Vector3(1f, 2f, 3f), pose.transform.localPosition);
        Assert.Equal(Quaternion.identity, pose.transform.localRotation);
        pose.isCanChangelocalRot = true;
        EngineLoop.Frame();
        Assert.Equal(new Quaternion(0f, 1f, 0f, 0f), pose.transform.localRotation);
    }

    [Fact]
    public void ChildrenMeshesBecomeOneMeshOnThisObject()
    {
        GameObject rocks = new GameObject("Rocks");
        foreach (Vector3 place in new[] { new Vector3(1f, 0f, 0f), new Vector3(0f, 2f, 0f), new Vector3(0f, 0f, 5f) })
        {
            GameObject child = new GameObject("Rock", typeof(MeshFilter));
            child.GetComponent<MeshFilter>().sharedMesh = new Mesh { vertices = new[] { Vector3.up } };
            child.transform.SetParent(rocks.transform);
            child.transform.localPosition = place;
            // The child at z 5 is inactive and is left out of the merge.
            child.SetActive(place.z == 0f);
        }
        rocks.AddComponent<CombineMeshes>();
        // Each vertex is moved by its child's local position, so (0, 1, 0) becomes (1, 1, 0) and
        // (0, 3, 0). No frame runs, so the merge happens as the component is added, and the
        // children are switched off afterwards.
        Assert.Equal(new[] { new Vector3(1f, 1f, 0f), new Vector3(0f, 3f, 0f) }, rocks.GetComponent<MeshFilter>().mesh.vertices);
        Assert.False(rocks.transform.GetChild(0).gameObject.activeSelf);
        Assert.True(rocks.activeSelf);
    }

    [Fact]
    public void SeenTheScriptSwitchesOffUnseenTheObjectGoes()
    {
        GameObject tree = new GameObject("Tree", typeof(Renderer), typeof(TypeHolder));
        tree.GetComponent<TypeHolder>().nameObject = "Tree";
        VisInvisController visibility = tree.AddComponent<VisInvisController>();
        // Becoming visible disables only the controller; becoming invisible deactivates the whole
        // object.
        tree.SendMessage("OnBecameVisible");
        Assert.False(visibility.enabled);
        Assert.True(tree.activeSelf);
        tree.SendMessage("OnBecameInvisible");
        Assert.False(tree.activeSelf);
    }
}
