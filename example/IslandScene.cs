/*
 * Builds in code the whole island scene that Program plays. It makes a canvas of bars, texts and
 * hidden panels, a slot template, sound, rain, sun and water, terrain and a fire place, and the
 * player with its stats, inventory, equipment and attack scripts under a camera. It also makes an
 * ad object, a tree and a rock. Most objects are made first, then the fields that link them are
 * filled, and the tree and rock come last with their drop prefabs and drop points. Ui depends on
 * the canvas field, so the canvas must exist before any other UI object is made.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scene's part, which the editor does in Unity: builds the island's objects, sets the fields
/// that the scene sets and joins the scripts. The scripts start on the first frame.
/// </summary>
public class IslandScene
{
    /// <summary>
    /// Program reads these fields to drive and inspect the scene, and the constructor sets every
    /// one of them.
    /// </summary>
    public GameObject canvas, player, mainCamera, tree, rock, firePlace, terrain, slotPrefab, containerInventory, containerCooking;
    public GameObject gameOverPanel, warningUse, warningCraft, warningNotChoose, warningAds, sleepIcon, cookingButton, pickUpPanel, counter;
    public PlayerStats stats;
    public InventoryDB inventory;
    public PlayerEquipSystemBark equip;
    public PlayerAttack attack;
    public SoundSystem soundSystem;
    public RainScript rain;
    public SunController sunController;
    public ShowAdsUnity ads;
    public Image hpBar, eatBar, warmBar, damageIndicator;
    public Text goldText, arrowCounter, indicatorText;
    public Slider indicator;

    public IslandScene()
    {
        EngineLoop.NewScene();
        // This must come before the first Ui call, because Ui parents to canvas when no parent is
        // given, and with canvas still null (parent ?? canvas).transform would throw.
        canvas = new GameObject("Canvas", typeof(RectTransform), typeof(Canvas));
        hpBar = Ui("HP").AddComponent<Image>();
        eatBar = Ui("Food").AddComponent<Image>();
        warmBar = Ui("Warmth").AddComponent<Image>();
        damageIndicator = Ui("DamageIndicator").AddComponent<Image>();
        goldText = Ui("Gold").AddComponent<Text>();
        indicator = Ui("Indicator").AddComponent<Slider>();
        indicatorText = Ui("IndicatorText").AddComponent<Text>();
        // The arrow counter is kept both as an object and as its Text, because PlayerAttack takes
        // the two separately as counter and ar_counter.
        counter = Ui("ArrowCounter");
        arrowCounter = counter.AddComponent<Text>();
        // These panels start inactive, and Program's Show lists the active ones by name, so a
        // script switching one on shows up there.
        gameOverPanel = Ui("GameOver", false);
        warningUse = Ui("WarningUse", false);
        warningCraft = Ui("WarningCraft", false);
        warningNotChoose = Ui("WarningNotChoose", false);
        warningAds = Ui("WarningAds", false);
        sleepIcon = Ui("SleepIcon", false);
        cookingButton = Ui("CookingButton", false);
        pickUpPanel = Ui("PickUpPanel", false);
        containerInventory = Ui("Inventory");
        containerCooking = Ui("Cooking");
        // The slot template is not put under the canvas. Its Icon child is made before Count, and
        // Program's Show reads a slot's first child as its icon.
        slotPrefab = new GameObject("Slot", typeof(RectTransform), typeof(SlotRefenceDB));
        Ui("Icon", true, slotPrefab).AddComponent<Image>();
        Ui("Count", true, slotPrefab).AddComponent<Text>();

        // The AudioSource comes with the object before SoundSystem is added, because SoundSystem's
        // Awake caches it with GetComponent.
        soundSystem = new GameObject("SoundSystem", typeof(AudioSource)).AddComponent<SoundSystem>();
        soundSystem.chopTreeSound = new AudioClip { name = "ChopTree" };
        soundSystem.playerAttackSound = new AudioClip { name = "PlayerAttack" };
        soundSystem.goldSound = new AudioClip { name = "Gold" };
        soundSystem.takeItemSound = new AudioClip { name = "TakeItem" };
        soundSystem.eatSound = new AudioClip { name = "Eat" };
        rain = new GameObject("Rain").AddComponent<RainScript>();
        // The water carries Position, whose Awake stores it as Position.instance, so no field here
        // keeps it.
        new GameObject("Water", typeof(Renderer), typeof(Position));
        GameObject sunAxis = new GameObject("SunAxis");
        GameObject sun = new GameObject("Sun", typeof(Light));
        sun.transform.SetParent(sunAxis.transform);
        // The controller sits on the axis, with the sun as a child of it, and gets both the axis
        // transform and the child's Light.
        sunController = sunAxis.AddComponent<SunController>();
        sunController.sunAxis = sunAxis.transform;
        sunController.sun = sun.GetComponent<Light>();
        sunController.waterColorDay = new Color(0.2f, 0.5f, 0.7f);
        GameObject systemsCore = new GameObject("SystemsCore", typeof(PlaceItem));
        // Program later hands this object's collider to the tree's OnTriggerEnter.
        terrain = new GameObject("Terrain", typeof(BoxCollider)) { tag = "Terrain" };
        terrain.transform.position = new Vector3(0f, -0.5f, 0f);
        // A centre at y = -0.5 and a height of 1 put the top face at y = 0, where the tree's
        // 4-high box centred at y = 2 has its base.
        terrain.GetComponent<BoxCollider>().size = new Vector3(100f, 1f, 100f);
        firePlace = new GameObject("FirePlace", typeof(BoxCollider)) { tag = "FirePlace" };
        firePlace.transform.position = new Vector3(0f, 0f, -2f);

        // The player's engine components come with the object, so they exist before the four
        // scripts are attached.
        player = new GameObject("Player", typeof(AudioSource), typeof(Animator), typeof(CharacterController)) { tag = "Player" };
        stats = player.AddComponent<PlayerStats>();
        inventory = player.AddComponent<InventoryDB>();
        equip = player.AddComponent<PlayerEquipSystemBark>();
        attack = player.AddComponent<PlayerAttack>();
        mainCamera = new GameObject("Main Camera", typeof(Camera)) { tag = "MainCamera" };
        mainCamera.transform.SetParent(player.transform);
        // The camera sits at eye height, 1.6 above the player's origin, and the hand boxes made
        // below hang from it.
        mainCamera.transform.localPosition = new Vector3(0f, 1.6f, 0f);

        stats.hpImage = hpBar;
        stats.eatImage = eatBar;
        stats.warmImage = warmBar;
        stats.damageIndicator = damageIndicator;
        stats.goldBarText = goldText;
        stats.gameOverPanel = gameOverPanel;
        inventory.SystemsCore = systemsCore;
        inventory.warningUseDialogBoxPanel = warningUse;
        inventory.warningCraftDialogBoxPanel = warningCraft;
        inventory.warningNotChooseDialogBoxPanel = warningNotChoose;
        inventory.soundSystem = soundSystem;
        inventory.buttonInv = Ui("InventoryButton");
        // In sqlite-net a table is named after its class by default, so this is the table of
        // ContentOfInventory rows.
        inventory.tableName = "ContentOfInventory";
        inventory.prefabSlotInventory = slotPrefab;
        inventory.containerInventory = containerInventory;
        inventory.containerCooking = containerCooking;
        equip.SleepIcon = sleepIcon;
        equip.cookingButton = cookingButton;
        equip.pickUpPanel = pickUpPanel;
        // Both hand boxes sit 0.5 ahead of the camera and 0.3 below it: the weapon box 0.3 to the
        // right, the secondary item box 0.3 to the left.
        equip.weaponBox = Child(mainCamera, "WeaponBox", new Vector3(0.3f, -0.3f, 0.5f)).gameObject;
        equip.secondaryItemBox = Child(mainCamera, "SecondaryItemBox", new Vector3(-0.3f, -0.3f, 0.5f)).gameObject;
        attack.indicator = indicator;
        attack.indicatorText = indicatorText;
        attack.counter = counter;
        attack.ar_counter = arrowCounter;
        attack.stoneClip = new AudioClip { name = "Stone" };
        attack.soundSystem = soundSystem;
        attack.userColor = Color.red;
        attack.defaultColor = Color.white;
        attack.pointerImage = Ui("Pointer").AddComponent<Image>();

        ads = new GameObject("Ads").AddComponent<ShowAdsUnity>();
        ads.warningAdsNotReadyDialogBoxPanel = warningAds;

        // A tree ahead of the player and a rock to its right, both within reach.
        tree = new GameObject("Tree", typeof(Rigidbody), typeof(TreesScript), typeof(TypeHolder));
        // The tree's centre is 2.5 along +z at y = 2, so with its 1 by 4 by 1 box its base lies at
        // y = 0.
        tree.transform.position = new Vector3(0f, 2f, 2.5f);
        tree.AddComponent<BoxCollider>().size = new Vector3(1f, 4f, 1f);
        tree.GetComponent<Rigidbody>().isKinematic = true;
        tree.GetComponent<Rigidbody>().useGravity = false;
        tree.GetComponent<TypeHolder>().nameObject = "Tree";
        TreesScript trunk = tree.GetComponent<TreesScript>();
        trunk.dropPrefab = Resources.Load<GameObject>("Items/Log");
        // Each drop has one point, a child one unit below the tree's centre, which is world y = 1.
        // The log's point is one unit along +z, the branch's along +x and the fruit's along -x.
        trunk.dropTransform = new[] { Child(tree, "LogPoint", new Vector3(0f, -1f, 1f)) };
        trunk.dropPrefabBranch = Resources.Load<GameObject>("Items/Branch");
        trunk.dropTransformBranch = new[] { Child(tree, "BranchPoint", new Vector3(1f, -1f, 0f)) };
        trunk.dropFruit = Resources.Load<GameObject>("Items/Banana");
        trunk.dropTransformFruit = new[] { Child(tree, "FruitPoint", new Vector3(-1f, -1f, 0f)) };
        rock = new GameObject("Rock", typeof(BoxCollider), typeof(TypeHolder), typeof(RockScript));
        // The rock sits 2.5 along +x at y = 1.6.
        rock.transform.position = new Vector3(2.5f, 1.6f, 0f);
        rock.GetComponent<TypeHolder>().nameObject = "littleRock";
        rock.GetComponent<RockScript>().dropPrefab = Resources.Load<GameObject>("Items/Stone");
        rock.GetComponent<RockScript>().isPickupAble = true;
        Child(rock, "Stone", Vector3.zero).gameObject.AddComponent<Renderer>();
    }

    /// <summary>
    /// Makes a UI object with a RectTransform under the given parent, or under the canvas when none
    /// is given. Passing false keeps its local transform as created, and the object is switched on
    /// or off before it is returned.
    /// </summary>
    private GameObject Ui(string name, bool active = true, GameObject parent = null)
    {
        GameObject ui = new GameObject(name, typeof(RectTransform));
        ui.transform.SetParent((parent ?? canvas).transform, false);
        ui.SetActive(active);
        return ui;
    }

    /// <summary>
    /// This is static because, unlike Ui, it reads no field. It adds an empty named object under
    /// parent at the given local position and returns its transform.
    /// </summary>
    private static Transform Child(GameObject parent, string name, Vector3 localPosition)
    {
        Transform child = new GameObject(name).transform;
        child.SetParent(parent.transform, false);
        child.localPosition = localPosition;
        return child;
    }
}
