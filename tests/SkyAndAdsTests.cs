/*
 * Checks ad rewards and the sun cycle on the island. Ads finish only after
 * Advertisement.Initialize in test mode, so the second test shows the failure path. The sky test
 * shortens the day so it can step through night and back to day.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class SkyAndAdsTests : IslandTest
{
    [Fact]
    public void FinishedAdsRestoreStatsForceCraftAndPayGold()
    {
        // Finished ads restore health to 500, craft the refused axe and pay coinsForOneAds as
        // gold.
        Advertisement.Initialize("test", true);
        s.stats.curHealth = 10f;
        s.ads.ShowStatsAd();
        Assert.Equal(500f, s.stats.curHealth);
        s.inventory.tryCraftItem(19);
        s.ads.ShowForceCraftAd();
        Assert.NotNull(s.inventory.dts.getWeaponWithId(19));
        s.ads.coinsForOneAds = 7;
        s.ads.ShowRewardedAd();
        Assert.Equal("7", s.goldText.text);
        Assert.False(s.warningAds.activeSelf);
    }

    [Fact]
    public void FailedAdsWarnAndPremiumSkipsTheAd()
    {
        // Without initialization the rewarded ad warns and pays nothing, and the stats ad leaves
        // health alone.
        s.ads.ShowRewardedAd();
        Assert.True(s.warningAds.activeSelf);
        Assert.Equal(0, s.stats.goldValue);
        s.stats.curHealth = 10f;
        s.ads.ShowStatsAd();
        Assert.Equal(10f, s.stats.curHealth);

        // isPremium is static, so it is reset in finally for the tests that follow.
        MySingletonClass.isPremium = true;
        try
        {
            s.ads.ShowStatsAd();
            Assert.Equal(500f, s.stats.curHealth);
        }
        finally
        {
            MySingletonClass.isPremium = false;
        }
    }

    [Fact]
    public void SkyTurnsToNightAndBackToDay()
    {
        Material water = Position.instance.GetComponent<Renderer>().sharedMaterial;
        Assert.Equal(Color.gray, RenderSettings.skybox.GetColor("_Tint"));
        Assert.Equal(s.sunController.waterColorDay, water.GetColor("_HorizonColor"));
        Assert.Equal(0.55f, s.sunController.sun.intensity);
        s.sunController.sunAxis.rotation = Quaternion.Euler(0f, 30f, 0f);
        // Start is expected to keep the axis's y rotation of 30 while setting the dawn tilt, so
        // only the y component is compared.
        s.sunController.Start();
        Quaternion dawn = s.sunController.sunAxis.rotation;
        Assert.Equal(Quaternion.Euler(90f, 30f, 0f).y, dawn.y, 4);

        // With a 60-second day, night begins within 10 seconds and the night fade is done by 26.
        // Day returns by 56, each phase leaving its own light, water and skybox values.
        s.sunController.dayLong = 60f;
        EngineLoop.Run(10f);
        Assert.True(MySingletonClass.Instance.isNight);
        Assert.NotEqual(dawn, s.sunController.sunAxis.rotation);
        EngineLoop.Run(16f);
        Assert.False(s.sunController.isfadeNight);
        Assert.InRange(RenderSettings.ambientIntensity, 0.09f, 0.11f);
        Assert.Equal(Color.black, water.GetColor("_HorizonColor"));
        Assert.InRange(RenderSettings.ambientSkyColor.r, 0.04f, 0.06f);

        EngineLoop.Run(30f);
        Assert.False(MySingletonClass.Instance.isNight);
        Assert.InRange(RenderSettings.ambientIntensity, 0.54f, 0.56f);
        Assert.InRange(RenderSettings.skybox.GetColor("_Tint").r, 0.49f, 0.51f);
        Assert.Equal(s.sunController.sunAxis.rotation.eulerAngles.y, RenderSettings.skybox.GetFloat("_Rotation"));
    }
}
