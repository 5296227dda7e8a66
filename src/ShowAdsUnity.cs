/*
 * Wraps Unity Ads. Three rewarded entry points each show the "rewardedVideo" placement with a
 * callback that grants its reward only on ShowResult.Finished: restoring start stats, forcing a
 * craft, or adding coinsForOneAds gold. Premium players skip the ad and get the stats or craft
 * reward directly; ShowRewardedAd has no premium branch. Skipped results are only logged, and
 * failed ones show warningAdsNotReadyDialogBoxPanel when it is assigned. ShowAd and ShowPauseAd
 * use the default placement, and ShowPauseAd is random and rate-limited by pauseTimer.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class ShowAdsUnity : MonoBehaviour
{
    public static ShowAdsUnity instance;

    public GameObject warningAdsNotReadyDialogBoxPanel;

    /// <summary>
    /// Player object cached in Start from MySingletonClass; the stats and craft rewards act on its
    /// components, so they need Start to have run.
    /// </summary>
    private GameObject referencePlayer;

    public bool isShowAdsOnStart;

    /// <summary>
    /// Gold granted for each completed rewarded video.
    /// </summary>
    public int coinsForOneAds = 5;

    /// <summary>
    /// Level time in seconds before which ShowPauseAd shows nothing; it is moved 80 seconds past
    /// each pause ad that is shown.
    /// </summary>
    private float pauseTimer = 60f;

    private float timer = 300f;

    private void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        // An ad is shown on start only when level 1 is the one being loaded and isShowAdsOnStart
        // is set.
        if (MySingletonClass.Instance.levelToload == 1 && isShowAdsOnStart)
        {
            ShowAd();
        }
        referencePlayer = MySingletonClass.Instance.referencePlayer;
    }

    public void ShowStatsAd()
    {
        // Premium players get the reward immediately, without an ad.
        if (MySingletonClass.isPremium)
        {
            referencePlayer.GetComponent<PlayerStats>().SetStartStats();
            return;
        }
        ShowOptions options = new ShowOptions
        {
            resultCallback = RefreshStatsResult
        };
        Advertisement.Show("rewardedVideo", options);
    }

    /// <summary>
    /// Only a Finished result grants the reward.
    /// </summary>
    private void RefreshStatsResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                referencePlayer.GetComponent<PlayerStats>().SetStartStats();
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                Debug.Log(string.Format("Ads not ready for zone '{0}'", "rewardedVideo"));
                Debug.LogError("The ad failed to be shown.");
                if (warningAdsNotReadyDialogBoxPanel != null)
                {
                    warningAdsNotReadyDialogBoxPanel.SetActive(true);
                }
                break;
        }
    }

    public void ShowForceCraftAd()
    {
        if (MySingletonClass.isPremium)
        {
            referencePlayer.GetComponent<InventoryDB>().ForceCraft();
            return;
        }
        if (!Advertisement.IsReady("rewardedVideo"))
        {
            warningAdsNotReadyDialogBoxPanel.SetActive(true);
        }
        ShowOptions options = new ShowOptions
        {
            resultCallback = ForceCraftResult
        };
        Advertisement.Show("rewardedVideo", options);
    }

    private void ForceCraftResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                referencePlayer.GetComponent<InventoryDB>().ForceCraft();
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                Debug.Log(string.Format("Ads not ready for zone '{0}'", "rewardedVideo"));
                Debug.LogError("The ad failed to be shown.");
                if (warningAdsNotReadyDialogBoxPanel != null)
                {
                    warningAdsNotReadyDialogBoxPanel.SetActive(true);
                }
                break;
        }
    }

    public void ShowRewardedAd()
    {
        if (!Advertisement.IsReady("rewardedVideo"))
        {
            warningAdsNotReadyDialogBoxPanel.SetActive(true);
        }
        ShowOptions options = new ShowOptions
        {
            resultCallback = HandleShowResult
        };
        Advertisement.Show("rewardedVideo", options);
    }

    private void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                // Routed through PlayerStats.AddGold, so it also plays the gold sound and updates
                // the gold text.
                PlayerStats.instance.AddGold(coinsForOneAds);
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                Debug.Log(string.Format("Ads not ready for zone '{0}'", "rewardedVideo"));
                Debug.LogError("The ad failed to be shown.");
                if (warningAdsNotReadyDialogBoxPanel != null)
                {
                    warningAdsNotReadyDialogBoxPanel.SetActive(true);
                }
                break;
        }
    }

    public void ShowPauseAd()
    {
        Debug.Log(Time.timeSinceLevelLoad + " timer " + pauseTimer);
        // Random.Range(0, 2) with int arguments returns 0 or 1, so about half of the eligible
        // calls show an ad. Example: at 75 s with pauseTimer 60 and an ad ready, a roll of 1 shows
        // it and moves pauseTimer to 155.
        if (Random.Range(0, 2) != 0 && Time.timeSinceLevelLoad >= pauseTimer && Advertisement.IsReady())
        {
            pauseTimer = Time.timeSinceLevelLoad + 80f;
            Advertisement.Show();
        }
    }

    public void ShowAd()
    {
        // Shows nothing for premium players or when no ad is ready.
        if (!MySingletonClass.isPremium && Advertisement.IsReady())
        {
            Advertisement.Show();
        }
    }
}
