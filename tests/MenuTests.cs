/*
 * Drives menu scenes through the test host and checks their timed and button-driven results, plus
 * the vector save helper. Each test registers scene builders with Host.AddScene, loads one, then
 * advances Host.Frames or Host.Seconds before asserting, so assertions see effects only after that
 * simulated time. PixelData and PlayerPrefs carry across loads within a test, which lets the title
 * test go from a first play to a continue.
 */
using System.Globalization;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void SplashFadesInAfterTheFirstSecondAndLoadsItsDestination()
    {
        Host.AddScene("Title", Scenes.Title);
        Scene("Splash", Scenes.Splash);
        Image image = GameObject.Find("Splash").GetComponent<Image>();
        // At 0.9 s the splash is still fully transparent; at 0.9 + 0.6 = 1.5 s alpha lies between
        // 0.2 and 0.4, so the fade starts after the first second.
        Host.Seconds(0.9f);
        Assert.Equal(0f, image.color.a);
        Host.Seconds(0.6f);
        Assert.InRange(image.color.a, 0.2f, 0.4f);
        // At 2.9 s in total the splash scene is still loaded; at 3.1 s it has moved on to Title.
        Host.Seconds(1.4f);
        Assert.Equal("Splash", Application.loadedLevelName);
        Host.Seconds(0.2f);
        Assert.Equal("Title", Application.loadedLevelName);
    }

    [Fact]
    public void TitleStartsAFirstPlayerInTheFirstLevelAndOthersInTown()
    {
        Host.AddScene("W01L01", () => { });
        Host.AddScene("Town", () => { });
        Host.AddScene("Credits", () => new GameObject("Credits").AddComponent<CreditsController>());
        PixelData.sessionStarted = false;
        PixelData.LoadData();
        Scene("Title", Scenes.Title);
        Host.Frames(1);
        Assert.Equal("START", GameObject.Find("StartText").GetComponent<Text>().text);
        Assert.Contains("Chartboost: cacheMoreApps at Default", log.ToString());
        Assert.Contains("Ads: initialised", log.ToString());
        GameObject.Find("TitleUI").GetComponent<TitleUIController>().GameButton();
        Host.Frames(1);
        Assert.Equal("W01L01", Application.loadedLevelName);
        Assert.Equal(1, PlayerPrefs.GetInt("HasPlayed"));

        // Reloads PixelData so that the HasPlayed flag written by the first press makes the button
        // read CONTINUE and send the player to Town.
        PixelData.LoadData();
        Host.Load("Title");
        Host.Frames(1);
        Assert.Equal("CONTINUE", GameObject.Find("StartText").GetComponent<Text>().text);
        GameObject.Find("TitleUI").GetComponent<TitleUIController>().GameButton();
        Host.Frames(1);
        Assert.Equal("Town", Application.loadedLevelName);

        // Quitting credits leads to the last level played, Town here, not back to the title.
        Host.Load("Title");
        GameObject.Find("TitleUI").GetComponent<TitleUIController>().CreditsButton();
        Host.Frames(1);
        GameObject.Find("Credits").GetComponent<CreditsController>().QuitCredits();
        Host.Frames(1);
        Assert.Equal("Town", Application.loadedLevelName);
    }

    [Fact]
    public void VectorsRoundTripThroughPlayerPrefsAndAMissingKeyGivesTheDefault()
    {
        PlayerPrefsPro.SetVector2("v2", new Vector2(1.5f, -2f));
        PlayerPrefsPro.SetVector3("v3", new Vector3(3f, 4.5f, -1f));
        Assert.Equal(new Vector2(1.5f, -2f), PlayerPrefsPro.GetVector2("v2"));
        Assert.Equal(new Vector3(3f, 4.5f, -1f), PlayerPrefsPro.GetVector3("v3"));
        Assert.Equal(new Vector3(1f, 2f, 3f), PlayerPrefsPro.GetVector3("none", new Vector3(1f, 2f, 3f)));
        Assert.Equal(Vector2.zero, PlayerPrefsPro.GetVector2("none"));

        // The culture is saved so that the finally block restores it even if an assertion fails;
        // de-DE writes a comma as its decimal separator, so this round trip checks that saving
        // does not depend on the current culture.
        CultureInfo culture = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            PlayerPrefsPro.SetVector2("v2", new Vector2(1.5f, -2f));
            Assert.Equal(new Vector2(1.5f, -2f), PlayerPrefsPro.GetVector2("v2"));
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
        }
    }
}
