/*
 * Checks the first-start setup that PlayerPrefsCheck performs in the splash scene. Start loads
 * that scene and runs one frame before the checks.
 */
using StandIn;
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
    void Start()
    {
        Host.AddScene("Splash", () => new GameObject("Check").AddComponent<PlayerPrefsCheck>());
        Host.Load("Splash");
        Host.Frames(1);
    }

    [Fact]
    public void FirstStartSetsUpOnceAndAddsStoredCoinsOnce()
    {
        Start();
        // After setup the checker is gone, levels 1 and 42 to 46 and wizard 0 are unlocked, and
        // Setup and InstallDate are stored.
        Assert.Null(GameObject.Find("Check"));
        Assert.Equal(999999999, PixelData.coins);
        foreach (int level in new[] { 1, 42, 43, 44, 45, 46 })
            Assert.Equal(1, PixelData.unlockedLevels[level]);
        Assert.Equal(0, PixelData.unlockedLevels[2]);
        Assert.Equal(new[] { true, false }, PixelData.LoadWizards().GetRange(0, 2));
        Assert.Equal(1, PlayerPrefs.GetInt("Setup"));
        Assert.NotEqual("", PlayerPrefs.GetString("InstallDate"));

        // 10 saved coins plus 5 added give 15, and a second start leaves 15, so the added amount
        // counts only once.
        PlayerPrefs.SetInt("Coins", 10);
        PlayerPrefs.SetString("AddedCoins", "5");
        Host.Reset(prefs);
        Start();
        Assert.Equal(15, PixelData.coins);
        Host.Reset(prefs);
        Start();
        Assert.Equal(15, PixelData.coins);
    }
}
