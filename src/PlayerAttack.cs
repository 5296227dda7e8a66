/*
 * Handles the player's attack button: AttackButtonClick enforces a cooldown and starts the Wait
 * coroutine, which either fires an arrow when isRanged is set or swings in melee. A melee swing
 * raycasts 3 units from the main camera after 0.3 seconds, finds a TypeHolder on the hit object or
 * its parents, and dispatches on its nameObject to ChopTree, getRock or HitGhost. Each of these
 * damages the target component, wears the equipped item through
 * PlayerEquipSystemBark.desDurability, and shows the target's remaining health fraction on the
 * indicator slider. The count of inventory item 21 from InventoryDB is mirrored in ar_counter, red
 * at zero and green otherwise.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(PlayerEquipSystemBark))]
public class PlayerAttack : MonoBehaviour
{
    public Slider indicator;
    public Text indicatorText;
    public GameObject counter;
    public Text ar_counter;
    public AudioClip stoneClip;
    public SoundSystem soundSystem;
    public GameObject camera;
    /// <summary>
    /// Time.time before which another attack is refused; AttackButtonClick sets it to the current
    /// time plus attackRate.
    /// </summary>
    public float timer;
    public Color userColor;
    public Color defaultColor;
    /// <summary>
    /// 1 when the equipped tool matches the target, 2 otherwise; it multiplies disDurability for
    /// each hit.
    /// </summary>
    private int disDurabilityMultiplyer;
    public Image pointerImage;
    public PlayerEquipSystemBark equipSystem;
    public Animator anim;
    public AudioSource audioSource;

    public float creepDamage = 4f;

    public float rockDamage = 4f;

    public float treeDamage = 4f;

    /// <summary>
    /// Cooldown in seconds between accepted attack clicks.
    /// </summary>
    public float attackRate = 0.5f;

    /// <summary>
    /// Base durability removed from the equipped item per hit, before the multiplier.
    /// </summary>
    public int disDurability = 3;

    /// <summary>
    /// Selects the ranged branch in Wait instead of the melee raycast.
    /// </summary>
    public bool isRanged;

    private void Start()
    {
        // refresh looks up InventoryDB through GetComponent itself, so it does not depend on the
        // fields assigned below.
        refresh();
        audioSource = GetComponent<AudioSource>();
        equipSystem = GetComponent<PlayerEquipSystemBark>();
        camera = Camera.main.gameObject;
        if (anim == null)
        {
            anim = GetComponentInChildren<Animator>();
        }
    }

    /// <summary>
    /// Shows the current count of inventory item 21 in ar_counter, coloured red when none remain.
    /// </summary>
    private void refresh()
    {
        ar_counter.text = GetComponent<InventoryDB>().dts.getItemWithId(21).count.ToString();
        if (GetComponent<InventoryDB>().dts.getItemWithId(21).count == 0)
        {
            ar_counter.color = Color.red;
        }
        else
        {
            ar_counter.color = Color.green;
        }
    }

    private void ChopTree(TypeHolder th)
    {
        // The chop sound plays only when damage is positive, so a zero treeDamage hits silently.
        if (treeDamage > 0f)
        {
            MySingletonClass.Instance.soundSystem.playChopTreeSound();
        }
        Debug.Log(th.transform.gameObject);
        // The TypeHolder's GameObject must carry a TreesScript; Bush and BananaPlant holders also
        // take this path.
        TreesScript tree = th.gameObject.GetComponent<TreesScript>();
        tree.Chopped(treeDamage);
        // Any equipped weapon whose DB_Item.nameRes is not "Axe" doubles the wear, and with no
        // weapon equipped the multiplier is 1. For example, disDurability 3 costs 6 with a PickAxe
        // on a tree and 3 with an Axe.
        if (GetComponent<PlayerEquipSystemBark>().weaponEquiped != null && GetComponent<PlayerEquipSystemBark>().weaponEquiped.GetComponent<DB_Item>().nameRes != "Axe")
        {
            disDurabilityMultiplyer = 2;
        }
        else
        {
            disDurabilityMultiplyer = 1;
        }
        equipSystem.desDurability(disDurability * disDurabilityMultiplyer);
        // curHP and maxHP are floats, so this is a true fraction: 46 of 50 shows 0.92.
        indicator.value = tree.curHP / tree.maxHP;
        indicatorText.text = th.nameObject;
    }

    private void getRock(TypeHolder th)
    {
        audioSource.PlayOneShot(stoneClip);
        Debug.Log(th.transform.gameObject);
        // Mined may Destroy the rock, but Unity defers destruction to the end of the frame, so
        // curHP and maxHP are still readable below.
        RockScript rock = th.gameObject.GetComponent<RockScript>();
        rock.Mined(rockDamage);
        indicator.value = rock.curHP / rock.maxHP;
        indicatorText.text = "Rock";
        // Same rule as ChopTree, except the matching tool is "PickAxe".
        if (GetComponent<PlayerEquipSystemBark>().weaponEquiped != null && GetComponent<PlayerEquipSystemBark>().weaponEquiped.GetComponent<DB_Item>().nameRes != "PickAxe")
        {
            disDurabilityMultiplyer = 2;
        }
        else
        {
            disDurabilityMultiplyer = 1;
        }
        equipSystem.desDurability(disDurability * disDurabilityMultiplyer);
    }

    /// <summary>
    /// Damages an AnimatorCreeps target by creepDamage; wear always uses multiplier 1, whatever
    /// tool is equipped.
    /// </summary>
    private void HitGhost(TypeHolder th)
    {
        Debug.Log(th.gameObject);
        AnimatorCreeps creep = th.transform.GetComponent<AnimatorCreeps>();
        creep.currentHeath -= creepDamage;
        // Hitting a Cow sets its isCanAttack flag.
        if (creep._animals == AnimatorCreeps.Animal.Cow)
        {
            creep.isCanAttack = true;
        }
        disDurabilityMultiplyer = 1;
        equipSystem.desDurability(disDurability * disDurabilityMultiplyer);
        indicator.value = creep.currentHeath / creep.maxHeath;
        indicatorText.text = "Creep";
    }

    /// <summary>
    /// Runs once per accepted click; waitTime is the extra pause used after creep hits and for the
    /// highlight on Bush and littleRock targets.
    /// </summary>
    private IEnumerator Wait(float waitTime)
    {
        if (isRanged)
        {
            counter.SetActive(true);
            // Without any of item 21 nothing is spawned and only a log line is written; the
            // counter still refreshes below.
            if (GetComponent<InventoryDB>().dts.getItemWithId(21).count > 0)
            {
                anim.SetInteger("RangeAttack", 1);
                // The arrow spawns one second after RangeAttack is set, at the weapon box, facing
                // along the camera with an extra 90 degree X turn.
                yield return new WaitForSeconds(1f);
                GameObject currentArrow = PoolsManager.Spawn(Resources.Load("Items/Arrow") as GameObject, equipSystem.weaponBox.transform.position, Camera.main.transform.rotation * Quaternion.Euler(90f, 0f, 0f));
                anim.SetInteger("RangeAttack", 0);
                GetComponent<InventoryDB>().refreshItemIcon(21);
            }
            else
            {
                Debug.Log("Недостаточно стрел");
            }
            ar_counter.text = GetComponent<InventoryDB>().dts.getItemWithId(21).count.ToString();
            if (GetComponent<InventoryDB>().dts.getItemWithId(21).count == 0)
            {
                ar_counter.color = Color.red;
            }
            else
            {
                ar_counter.color = Color.green;
            }
            // Ends the coroutine so ranged attacks never reach the melee code below.
            yield break;
        }
        counter.SetActive(false);
        anim.SetFloat("Attack", 1f);
        // The 0.3 second delay lets the swing animation play before the hit is tested.
        yield return new WaitForSeconds(0.3f);
        Debug.DrawRay(camera.transform.position, camera.transform.forward, Color.blue, 1f);
        if (Physics.Raycast(camera.transform.position, camera.transform.forward, out var hitInfo, 3f))
        {
            Debug.Log("IEnumerator Wait Raycasted");
            // GetComponentInParent lets a hit on a child collider resolve to the TypeHolder on an
            // ancestor.
            TypeHolder typeHolder = hitInfo.transform.GetComponentInParent<TypeHolder>();
            if (typeHolder != null)
            {
                pointerImage.color = userColor;
                // Any other nameObject value matches no case and only produces the pointer colour
                // flash.
                switch (typeHolder.nameObject)
                {
                    case "BananaPlant":
                    case "Tree":
                        ChopTree(typeHolder);
                        break;
                    case "Creep":
                    case "Ghost":
                        HitGhost(typeHolder);
                        yield return new WaitForSeconds(waitTime);
                        break;
                    // Bush and littleRock flash userColor for waitTime before taking damage;
                    // littleRock tints its first child's renderer, so it needs a child with a
                    // Renderer.
                    case "Bush":
                        typeHolder.GetComponent<Renderer>().material.color = userColor;
                        yield return new WaitForSeconds(waitTime);
                        typeHolder.GetComponent<Renderer>().material.color = defaultColor;
                        ChopTree(typeHolder);
                        break;
                    case "littleRock":
                        typeHolder.transform.GetChild(0).GetComponent<Renderer>().material.color = userColor;
                        yield return new WaitForSeconds(waitTime);
                        typeHolder.transform.GetChild(0).GetComponent<Renderer>().material.color = defaultColor;
                        getRock(typeHolder);
                        break;
                }
            }
        }
        // Every melee path reaches this point, which restores the pointer and ends the attack
        // animation.
        pointerImage.color = defaultColor;
        anim.SetFloat("Attack", 0f);
    }

    public void AttackButtonClick()
    {
        // Clicks before timer are ignored: with attackRate 0.5, a click at 10.0 s blocks further
        // clicks until after 10.5 s.
        if (Time.time > timer)
        {
            soundSystem.playPlayerAttackSound();
            timer = Time.time + attackRate;
            StartCoroutine(Wait(0.1f));
        }
    }
}
