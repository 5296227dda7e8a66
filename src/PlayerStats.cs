/*
 * Holds the player's health, hunger and warmth along with their UI fill bars, gold and crystals,
 * and the game-over flow. Start either sets fresh stats or loads saved ones from PlayerPrefs,
 * depending on whether the "PosX" key exists, and then starts diswarming. diswarming is a
 * once-per-second loop that drains hunger and shifts warmth in response to fire, rain and night.
 * GetDamage restarts the Indicate fade and, when health would reach zero, calls gameIsOver, stops
 * the loop and returns false.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PlayerStats : MonoBehaviour
{
	/// <summary>
	/// Last PlayerStats to run Awake; ShowAdsUnity grants gold through it.
	/// </summary>
	public static PlayerStats instance; 

	public float curHealth;

	public float curEat;

	public float curWarmLevel;

	public Image hpImage;

	public Image eatImage;

	public Image warmImage;

	public Image damageIndicator;

	private float timerHp;

	private float timerEat;

	private float timerWarm;

	private float dotRate = 5f;

	public static float maxHealth = 500f;

	public static float maxEat = 500f;

	/// <summary>
	/// Warmth has a higher cap than health and hunger; a new game starts it at half, 350.
	/// </summary>
	public static float maxWarmLevel = 700f;

	public int goldValue;

	public int crystalValue;

	public Text goldBarText;

	public Text crystalBarText;

	public GameObject gameOverPanel;

	public string firePlaceTag = "FirePlace";

	/// <summary>
	/// True while the player is inside a trigger tagged firePlaceTag.
	/// </summary>
	private bool isFireNear;

	private bool isRain;

	/// <summary>
	/// Handle to the running diswarming loop, kept so GetDamage can stop it on death.
	/// </summary>
	private IEnumerator diswarm;

	/// <summary>
	/// Handle to the current damage flash, replaced on each hit so that only one fade runs at a
	/// time.
	/// </summary>
	private IEnumerator indicate;

	private void Awake()
	{
		instance = this;
		MySingletonClass.Instance.referencePlayer = gameObject;
		// Created here so that GetDamage's StopCoroutine has a handle even before the first flash.
		indicate = Indicate();
	}

	public void swapGameOver()
	{
		MySingletonClass.Instance.isGameOver = false;
	}

	public void AddGold(int money)
	{
		goldValue += money;
		SoundSystem.instance.playGoldSound();
		goldBarText.text = goldValue.ToString();
	}

	public void SetStartStats()
	{
		curHealth = maxHealth;
		// Warmth starts at half, away from both the 0 and maximum damage thresholds.
		curWarmLevel = maxWarmLevel / 2f;
		curEat = maxEat;
		UpdateHPBar();
		UpdateBars();
	}

	private void Start()
	{
		MySingletonClass.Instance.referencePlayer = gameObject;
		// "PosX" marks that a save exists; gameIsOver deletes it, so the next Start begins fresh.
		if (!PlayerPrefs.HasKey("PosX"))
		{
			goldValue = 0;
			crystalValue = 0;
			SetStartStats();
		}
		else
		{
			goldValue = PlayerPrefs.GetInt("goldValue");
			crystalValue = PlayerPrefs.GetInt("crystalValue");
			curHealth = PlayerPrefs.GetFloat("curHealth");
			curEat = PlayerPrefs.GetFloat("curEat");
			curWarmLevel = PlayerPrefs.GetFloat("curWarmLevel");
			UpdateHPBar();
		}
		// After the saved gold is loaded, so the bar shows it.
		AddGold(0);
		diswarm = diswarming();
		StartCoroutine(diswarm);
	}

	private void OnTriggerEnter(Collider collider)
	{
		if (collider.CompareTag(firePlaceTag))
		{
			isFireNear = true;
		}
	}

	private void OnTriggerExit(Collider collider)
	{
		if (collider.CompareTag(firePlaceTag))
		{
			isFireNear = false;
		}
	}

	public IEnumerator diswarming()
	{
		while (true)
		{
            // Once hunger goes below zero it is pinned to -1 before the decrement, so it settles
            // at -2 and costs 1 health every second.
            if (curEat < 0f)
			{
				curEat = -1f;
				GetDamage(1);
			}
			curEat -= 1f;
			// The fire adds 5 only while warmth is below 525 with a maximum of 700, so warmth can
			// overshoot to at most 529.
			if (isFireNear && curWarmLevel < maxWarmLevel - maxWarmLevel * 0.25f)
			{
				curWarmLevel += 5f;
			}
			// Rain cools the player by 2 per second only while they are outside.
			if (!MySingletonClass.Instance.isPlayerInside && MySingletonClass.Instance.refRain.isRain)
			{
				curWarmLevel -= 2f;
			}
			// Reaching either bound costs 1 health and resets warmth to the maximum when too hot
			// or to 1 when too cold; the night or day drift is skipped that tick.
			if (curWarmLevel >= maxWarmLevel || curWarmLevel <= 0f)
			{
				if (curWarmLevel > maxWarmLevel / 2f)
				{
					curWarmLevel = maxWarmLevel;
				}
				else
				{
					curWarmLevel = 1f;
				}
				GetDamage(1);
			}
			else if (MySingletonClass.Instance.isNight)
			{
				curWarmLevel -= 1f;
			}
			else
			{
				curWarmLevel += 1f;
			}
			UpdateBars();
			yield return new WaitForSeconds(1f);
		}
	}

	/// <summary>
	/// Fades the overlay alpha from 1 downward by the frame deltaTime after each fixed-step wait,
	/// stopping once it falls to 0.05 or below.
	/// </summary>
	public IEnumerator Indicate()
	{
		float i = 1f;
		while (i > 0.05f)
		{
			yield return new WaitForSeconds(Time.fixedDeltaTime);
			damageIndicator.color = new Color(damageIndicator.color.r, damageIndicator.color.g, damageIndicator.color.b, i);
			i -= Time.deltaTime;
		}
	}

	/// <summary>
	/// Negative damage heals, clamped to maxHealth, without a flash. Example: with curHealth 3 and
	/// damage 3, the result reaches 0, so the game ends, health stays 3 and the method returns
	/// false.
	/// </summary>
	public bool GetDamage(int damage)
	{
		if (damage > 0)
		{
			StopCoroutine(indicate);
			indicate = Indicate();
			StartCoroutine(indicate);
		}
		if (curHealth - damage <= 0f)
		{
			gameIsOver();
			StopCoroutine(diswarm);
			return false;
		}
		curHealth -= damage;
		if (curHealth > maxHealth)
		{
			curHealth = maxHealth;
		}
		UpdateHPBar();
		return true;
	}

	private void gameIsOver()
	{
		Debug.LogWarning("DEAD");
		gameOverPanel.SetActive(true);
		PlayerPrefs.DeleteKey("PosX");
		// A timeScale of 0 stops WaitForSeconds from advancing, which freezes the scaled-time
		// coroutines.
		Time.timeScale = 0f;
		Debug.LogWarning("DEAD2");
	}

	private void FixedUpdate()
	{
		// Lets other code end the game by setting the shared flag that swapGameOver clears.
		if (MySingletonClass.Instance.isGameOver)
		{
			gameIsOver();
		}
	}

	private void UpdateBars()
	{
		UpdateEatBar();
		UpdateWarmBar();
	}

	public void UpdateEatBar()
	{
		eatImage.fillAmount = curEat / maxEat;
	}

	public void UpdateHPBar()
	{
		hpImage.fillAmount = curHealth / maxHealth;
	}

	public void UpdateWarmBar()
	{
		// The bar never falls below 23 percent fill: warmth 0 shows 0.23, 350 shows 0.615 and 700
		// shows 1.
		warmImage.fillAmount = 0.77f * curWarmLevel / maxWarmLevel + 0.23f;
	}

	/// <summary>
	/// Also stores health, hunger and warmth under the same keys that Start reads back.
	/// </summary>
	public void saveGoldAndCrystalValue()
	{
		PlayerPrefs.SetInt("goldValue", goldValue);
		PlayerPrefs.SetInt("crystalValue", crystalValue);
		PlayerPrefs.SetFloat("curHealth", curHealth);
		PlayerPrefs.SetFloat("curEat", curEat);
		PlayerPrefs.SetFloat("curWarmLevel", curWarmLevel);
	}
}
