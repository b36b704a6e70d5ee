/*
 * Exercises in-game screens: the HUD, first-time panels and control sizing, the circus challenge
 * tiers, the shop, rewarded video, localised labels, the old man's milestone dialogue and the
 * more-games button. The helpers Circus and Shop build a scene with the fields their controllers
 * need. Each test then calls controller methods directly and advances the host clock before
 * asserting. Static state such as PixelData and the panels held by CircusLevelController and
 * ShopUIController is read across calls, so the order of calls within a test matters.
 */
using System.Collections.Generic;
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ScreenTests : GameTest
{
    [Fact]
    public void HudShowsTheWizardsStateAndDrivesPauseMuteTouchAndTheShop()
    {
        Host.AddScene("Shop", () => { });
        MainUIController hud = Level(() => Door(0, false, 3f));
        PixelData.coins = 12;
        PixelData.deaths = 4;
        Host.Frames(1);
        // Lives read 3 at the start, and coins and deaths echo the values set just before, so the
        // HUD picks up PixelData changes within one frame.
        Assert.Equal(new[] { "3", "12", "4" }, new[] { hud.lifeText.text, hud.coinText.text, hud.deathText.text });
        Assert.Equal(new Color(1f, 1f, 1f), hud.muteButtonImage.color);
        // Muting turns the button from white to half grey.
        hud.SetMute();
        Host.Frames(1);
        Assert.True(PixelData.muteAudio);
        Assert.Equal(new Color(0.5f, 0.5f, 0.5f), hud.muteButtonImage.color);

        Assert.False(hud.doorButton.activeSelf);
        // Before this move the door button is hidden; two frames after the wizard is placed at x =
        // 3 it shows.
        Wizard.position = new Vector3(3f, 0.5f);
        Host.Frames(2);
        Assert.True(hud.doorButton.activeSelf);

        // LoadPausePanel toggles: the first call pauses the game and sets the animator's Paused
        // flag, and the second call clears both.
        hud.LoadPausePanel();
        Assert.True(PixelData.paused);
        Assert.True(hud.pausePanel.GetComponent<Animator>().GetBool("Paused"));
        hud.LoadPausePanel();
        Assert.False(PixelData.paused);
        Assert.False(hud.pausePanel.GetComponent<Animator>().GetBool("Paused"));

        // The touch flags exclude each other: setting one direction clears the other, and
        // releasing right leaves neither set.
        hud.SetLeftBoolTrue();
        Assert.True(WizardController.moveLeft && !WizardController.moveRight);
        hud.SetRightBoolTrue();
        Assert.True(!WizardController.moveLeft && WizardController.moveRight);
        hud.SetRightBoolFalse();
        Assert.False(WizardController.moveLeft || WizardController.moveRight);

        // Entering the shop stores the current level index, 1 here, under levelBeforeShop so that
        // leaving the shop can return to it.
        hud.LoadStore();
        Host.Frames(1);
        Assert.Equal("Shop", Application.loadedLevelName);
        Assert.Equal(1, PlayerPrefs.GetInt("levelBeforeShop"));
    }

    [Fact]
    public void FirstTimePanelsShowOnceAndControlSizeFollowsTheScrollbars()
    {
        Host.AddScene("Town", () => Scenes.Level());
        Host.Load("Town");
        MainUIController hud = GameObject.Find("Canvas").GetComponent<MainUIController>();
        // With the second scrollbar at 0.25 the left controls come out at 169 x 177.5; the
        // first-time panels keep the game paused until the size panel is closed.
        hud.buttonSizeScrollBar2.value = 0.25f;
        Host.Frames(1);
        Assert.True(hud.firstTimeInTownPanel.activeSelf && hud.firstTimeInGamePanel.activeSelf && hud.notHappyWithButtonSizePanel.activeSelf);
        Assert.True(PixelData.paused);
        Assert.Equal(new Vector2(169f, 177.5f), hud.leftControlls.sizeDelta);
        Assert.Equal(new Vector2(169f, 177.5f), hud.leftTestControlls2.sizeDelta);

        hud.CloseButtonSizePanel();
        Assert.False(PixelData.paused);
        hud.ShowButtonSizePanel();
        // The first scrollbar at 1 sets both right control sets to 694 x 708.
        hud.buttonSizeScrollBar.value = 1f;
        Host.Frames(1);
        Assert.Equal(new Vector2(694f, 708f), hud.rightControlls.sizeDelta);
        Assert.Equal(new Vector2(694f, 708f), hud.rightTestControlls.sizeDelta);

        // On a second visit neither first-time panel shows and the game is not paused; after this
        // reload the left controls read 676 x 710.
        Host.Load("Town");
        hud = GameObject.Find("Canvas").GetComponent<MainUIController>();
        Host.Frames(1);
        Assert.False(hud.firstTimeInTownPanel.activeSelf || hud.firstTimeInGamePanel.activeSelf);
        Assert.False(PixelData.paused);
        Assert.Equal(new Vector2(676f, 710f), hud.leftControlls.sizeDelta);
    }

    /// <summary>
    /// Builds the RandomCircusLevel scene with a generator that picks from two section prefabs and
    /// ends in a trigger end section. It adds a spike wall starting at (-2, 0.5), the three circus
    /// panels and the circus and unlock components, then wires the generator and the wall into the
    /// HUD.
    /// </summary>
    MainUIController Circus()
    {
        return Level(() =>
        {
            LevelGenerator generator = new GameObject("LevelGenerator").AddComponent<LevelGenerator>();
            generator.levelSections = new[] { Host.Prefab("SectionA"), Host.Prefab("SectionB") };
            generator.endSection = Host.Prefab("End");
            // The end section needs a trigger collider for EndOfCircusChallenge to notice the
            // wizard reaching it.
            generator.endSection.AddComponent<BoxCollider2D>().isTrigger = true;
            generator.endSection.AddComponent<EndOfCircusChallenge>();
            SpikeWall spikes = new GameObject("SpikesWall").AddComponent<SpikeWall>();
            // Zero gravity keeps the wall at its start height, so only its move speed changes its
            // x.
            spikes.GetComponent<Rigidbody2D>().gravityScale = 0f;
            spikes.transform.position = new Vector3(-2f, 0.5f);
            spikes.startPoint = Point(-2f, 0.5f);
            spikes.distanceToPlayer = 10f;
            foreach (string panel in new[] { "CircusStartPanel", "CircusFailedPanel", "CircusSuccessPanel" })
                new GameObject(panel);
            new GameObject("Circus").AddComponent<CircusLevelController>();
            new GameObject("Unlock").AddComponent<UnlockCircus>();
            MainUIController hud = GameObject.Find("Canvas").GetComponent<MainUIController>();
            hud.levelGenerator = generator;
            hud.spikeWall = spikes;
        }, "RandomCircusLevel");
    }

    [Fact]
    public void EachCircusTierStartsOnceADayAndPracticeAnyTime()
    {
        MainUIController hud = Circus();
        Assert.True(hud.circusPanel.activeSelf && hud.firstTimeInCircusPanel.activeSelf);
        // Loading the circus scene unlocks level 50.
        Assert.Equal(1, PlayerPrefs.GetInt("UnlockedLevel_50"));
        hud.StartGoldChallenge();
        Assert.Equal("gold", CircusLevelController.currentChallenge);
        // Each tier sets its own wall speed: gold 1, silver 0.75, bronze 0.5 and practice 0.25.
        Assert.Equal(1f, hud.spikeWall.spikeMoveSpeed);
        Assert.False(hud.circusPanel.activeSelf);
        // Sorted by x, the clones form twelve sections at 0, 30, ..., 330 with no two neighbours
        // made from the same prefab, and the single end section follows at 360.
        GameObject[] sections = Host.FindAll("SectionA(Clone)").Concat(Host.FindAll("SectionB(Clone)")).OrderBy(s => s.transform.position.x).ToArray();
        Assert.Equal(Enumerable.Range(0, 12).Select(i => i * 30f), sections.Select(s => s.transform.position.x));
        // IndexOf finds each section's place in the sorted array so that it can be compared with
        // the section before it.
        Assert.DoesNotContain(sections.Skip(1), s => s.name == sections[System.Array.IndexOf(sections, s) - 1].name);
        Assert.Equal(new Vector3(360f, 0f), Host.FindAll("End(Clone)").Single().transform.position);

        hud.StartSilverChallenge();
        Assert.Equal("silver", CircusLevelController.currentChallenge);
        Assert.Equal(0.75f, hud.spikeWall.spikeMoveSpeed);
        hud.StartBronzeChallenge();
        Assert.Equal("bronze", CircusLevelController.currentChallenge);
        Assert.Equal(0.5f, hud.spikeWall.spikeMoveSpeed);
        // Each started tier builds its own end section, so three tiers leave three.
        Assert.Equal(3, Host.FindAll("End(Clone)").Length);
        Assert.False(hud.sorryChallengePanel.activeSelf);

        // A second start of any tier shows the sorry panel and builds no new end, while each
        // practice start builds one, giving 3 + 2 = 5.
        foreach (System.Action start in new System.Action[] { hud.StartGoldChallenge, hud.StartSilverChallenge, hud.StartBronzeChallenge })
        {
            // Closing the panel first makes each check see a panel reopened by that start alone.
            hud.CloseSorryDailyPanel();
            start();
            Assert.True(hud.sorryChallengePanel.activeSelf);
        }
        Assert.Equal(3, Host.FindAll("End(Clone)").Length);
        hud.StartPracticeChallenge();
        hud.StartPracticeChallenge();
        Assert.Equal(5, Host.FindAll("End(Clone)").Length);
        Assert.Equal(0.25f, hud.spikeWall.spikeMoveSpeed);
    }

    [Fact]
    public void ReachingTheEndPaysTheTierAndDyingThereFailsTheChallenge()
    {
        MainUIController hud = Circus();
        hud.StartBronzeChallenge();
        // At the bronze speed of 0.5 the wall moves from x = -2 to about -1.5 in one second.
        Host.Seconds(1f);
        Assert.InRange(hud.spikeWall.transform.position.x, -1.6f, -1.4f);
        PixelData.coins = 0;
        // Putting the wizard on the end section pays 100 coins for bronze and saves them to Coins.
        // It also shows the success panel, stops the wall and returns it to its start point.
        Wizard.position = Host.FindAll("End(Clone)").Single().transform.position;
        Host.Frames(2);
        Assert.Equal(100, PixelData.coins);
        Assert.Equal(100, PlayerPrefs.GetInt("Coins"));
        Assert.True(CircusLevelController.circusSuccessPanel.activeSelf);
        Assert.Equal(0f, hud.spikeWall.spikeMoveSpeed);
        Assert.Equal(new Vector3(-2f, 0.5f), hud.spikeWall.transform.position);
        // Once the success panel is closed, no end section remains after the next frame.
        hud.CloseSuccessPanel();
        Host.Frames(1);
        Assert.Empty(Host.FindAll("End(Clone)"));

        hud = GameObject.Find("Canvas").GetComponent<MainUIController>();
        Host.Frames(1);
        hud.StartPracticeChallenge();
        Wizard.position = Host.FindAll("End(Clone)").Single().transform.position;
        Host.Frames(2);
        // Finishing a practice run pays nothing, so coins stay at 100.
        Assert.Equal(100, PixelData.coins);
        hud.StartPracticeChallenge();
        // Zero health during practice shows the failed panel and the circus UI, removes the end
        // section and stops the wall.
        Wizard.GetComponent<WizardLife>().health = 0;
        Host.Frames(2);
        Assert.True(CircusLevelController.circusFailedPanel.activeSelf);
        Assert.True(CircusLevelController.circusUIPanel.activeSelf);
        Assert.Empty(Host.FindAll("End(Clone)"));
        Assert.Equal(0f, hud.spikeWall.spikeMoveSpeed);
    }

    /// <summary>
    /// Registers Level0 to Level46 so that ExitShop has scenes to load. It then builds a shop with
    /// eight wizard buttons, each holding a child text label, costs from 0 to 700 in steps of 100,
    /// and the three purchase panels; two frames let the shop read saved wizards and fill the
    /// labels.
    /// </summary>
    ShopUIController Shop()
    {
        for (int i = 0; i < 47; i++)
            Host.AddScene("Level" + i, () => { });
        ShopUIController shop = null;
        Scene("Shop", () =>
        {
            shop = new GameObject("ShopUI").AddComponent<ShopUIController>();
            shop.wizardbuttons = new GameObject[8];
            shop.wizardPics = new Sprite[8];
            for (int i = 0; i < 8; i++)
            {
                shop.wizardbuttons[i] = new GameObject("Button" + i);
                Label("").transform.parent = shop.wizardbuttons[i].transform;
                shop.wizardPics[i] = new Sprite();
            }
            shop.costPerWizards = new List<int> { 0, 100, 200, 300, 400, 500, 600, 700 };
            shop.coinsText = new GameObject("Coins").AddComponent<Text>();
            shop.selectedImage = new GameObject("Selected").AddComponent<Image>();
            foreach (string panel in new[] { "PleaseWaitPanel", "PurchaseComplete", "PurchaseFailed" })
                new GameObject(panel);
        });
        Host.Frames(2);
        return shop;
    }

    /// <summary>
    /// Returns the text of the label under wizard button i.
    /// </summary>
    static string Label(ShopUIController shop, int i)
    {
        return shop.wizardbuttons[i].GetComponentInChildren<Text>().text;
    }

    [Fact]
    public void ShopBuysWithEnoughCoinsSelectsOwnedWizardsAndSavesOnLeaving()
    {
        PlayerPrefs.SetInt("UnlockedWizard_0", 1);
        PixelData.coins = 250;
        ShopUIController shop = Shop();
        // Only wizard 0 is unlocked, so its button reads Select while wizard 1 shows its cost of
        // 100.
        Assert.Equal(new[] { true, false, false }, shop.acquiredWizard.Take(3));
        Assert.Equal("Select", Label(shop, 0));
        Assert.Equal("100", Label(shop, 1));
        Assert.Equal("250", shop.coinsText.text);

        // BuyWizard2 buys index 1 for 100 coins: 250 - 100 = 150, and that wizard is selected and
        // saved as unlocked.
        shop.BuyWizard2();
        Assert.Equal(150, PixelData.coins);
        Assert.Equal(1, PixelData.selectedWizard);
        Assert.Equal(1, PlayerPrefs.GetInt("UnlockedWizard_1"));
        // BuyWizard3 costs 200, which 150 coins cannot cover, so nothing changes.
        shop.BuyWizard3();
        Assert.Equal(150, PixelData.coins);
        Assert.False(shop.acquiredWizard[2]);
        // BuyWizard1 reselects the owned index 0 without charging.
        shop.BuyWizard1();
        Assert.Equal(150, PixelData.coins);
        Assert.Equal(0, PlayerPrefs.GetInt("SelectedWizard"));
        Host.Frames(2);
        Assert.Equal("Select", Label(shop, 1));
        Assert.Same(shop.wizardPics[0], shop.selectedImage.sprite);

        // Before levelBeforeShop is set, leaving the shop loads Level46 and saves the coins; with
        // the key set to 3 it loads Level3.
        shop.ExitShop();
        Host.Frames(1);
        Assert.Equal("Level46", Application.loadedLevelName);
        Assert.Equal(150, PlayerPrefs.GetInt("Coins"));
        PlayerPrefs.SetInt("levelBeforeShop", 3);
        Host.Load("Shop");
        Host.Frames(1);
        GameObject.Find("ShopUI").GetComponent<ShopUIController>().ExitShop();
        Host.Frames(1);
        Assert.Equal("Level3", Application.loadedLevelName);
    }

    [Fact]
    public void ACoinPackShowsTheWaitPanelAndOkHidesThePanels()
    {
        ShopUIController shop = Shop();
        // GameObject.Find skips inactive objects, so null means the wait panel starts hidden; the
        // static field still reaches it.
        Assert.Null(GameObject.Find("PleaseWaitPanel"));
        shop.BuyCoinPack2();
        Assert.True(ShopUIController.pleaseWaitPanel.activeSelf);
        shop.EndIAPProccess();
        Assert.False(ShopUIController.pleaseWaitPanel.activeSelf || ShopUIController.purchaseSuccessPanel.activeSelf || ShopUIController.purchaseFailedPanel.activeSelf);
    }

    [Fact]
    public void AFinishedRewardedVideoGivesThreeHundredCoins()
    {
        Host.AddScene("Title", Scenes.Title);
        Host.AddScene("Town", () =>
        {
            RewardedVideoController video = new GameObject("Video").AddComponent<RewardedVideoController>();
            video.rewardedVideoPanel = new GameObject("VideoPanel");
            video.freeCoinsAvalible = new GameObject("FreeCoins");
            video.thankYouPanel = new GameObject("ThankYou");
            video.freeCoinsAvalible.SetActive(false);
            video.thankYouPanel.SetActive(false);
        });
        Host.Load("Town");
        // On the first Town visit the free-coins offer stays hidden even after 2.1 s; on a later
        // visit that comes through Title it shows between 1.9 s and 2.1 s after loading.
        Host.Seconds(2.1f);
        Assert.Null(GameObject.Find("FreeCoins"));
        Host.Load("Title");
        Host.Frames(1);
        Host.Load("Town");
        RewardedVideoController controller = GameObject.Find("Video").GetComponent<RewardedVideoController>();
        Host.Seconds(1.9f);
        Assert.False(controller.freeCoinsAvalible.activeSelf);
        Host.Seconds(0.2f);
        Assert.True(controller.freeCoinsAvalible.activeSelf);

        PixelData.coins = 10;
        controller.OpenRewardedVideoPanel();
        // A finished video adds 300 coins, so 10 + 300 = 310, and saves them to Coins. The
        // thank-you panel stays up for about 2 s, then it and the video panel are hidden.
        controller.WatchVideo();
        Assert.Equal(310, PixelData.coins);
        Assert.Equal(310, PlayerPrefs.GetInt("Coins"));
        Assert.True(controller.thankYouPanel.activeSelf);
        Host.Seconds(1.9f);
        Assert.True(controller.thankYouPanel.activeSelf);
        Host.Seconds(0.2f);
        Assert.False(controller.thankYouPanel.activeSelf || controller.rewardedVideoPanel.activeSelf);
    }

    [Fact]
    public void ALabelShowsItsKeysTextInTheSystemLanguage()
    {
        // Each case reloads the label under a different system language; German is expected to
        // show the English text, Select.
        Host.AddScene("Label", () => Label("pw.select"));
        foreach ((SystemLanguage language, string text) in new[] { (SystemLanguage.French, "Choisir"), (SystemLanguage.Dutch, "Kiezen"), (SystemLanguage.Italian, "Scegli"), (SystemLanguage.German, "Select") })
        {
            Host.SetLanguage(language);
            Host.Load("Label");
            Host.Frames(1);
            Assert.Equal(text, GameObject.Find("Label").GetComponent<Text>().text);
        }
    }

    [Fact]
    public void OldManStandsAndSpeaksByTheFurthestMilestone()
    {
        Host.AddScene("Town", () =>
        {
            OldManController oldMan = new GameObject("OldMan").AddComponent<OldManController>();
            oldMan.dialouge = Label("");
            for (int i = 0; i < 6; i++)
                oldMan.Checkpoints.Add(Point(i, 0f));
        });
        Host.Load("Town");
        // With no milestones the old man stands at checkpoint 0 and greets the player.
        Host.Frames(1);
        Assert.Equal(0f, GameObject.Find("OldMan").transform.position.x);
        Assert.Equal("Welcome, young wizard.", GameObject.Find("Label").GetComponent<Text>().text);

        // Unlocking level 40 moves him to checkpoint 4 with the key OldManBegins_4.
        PlayerPrefs.SetInt("UnlockedLevel_40", 1);
        Host.Load("Town");
        Host.Frames(1);
        Assert.Equal(4f, GameObject.Find("OldMan").transform.position.x);
        Assert.Equal("pw.OldManBegins_4", GameObject.Find("Label").GetComponent<TextFromDialougSystem>().key);

        // Beating the final boss moves him to checkpoint 5, the furthest, with its own line.
        PlayerPrefs.SetInt("BeatFinalBoss", 1);
        Host.Load("Town");
        Host.Frames(1);
        Assert.Equal(5f, GameObject.Find("OldMan").transform.position.x);
        Assert.Equal("pw.OldManBegins_5", GameObject.Find("Label").GetComponent<TextFromDialougSystem>().key);
        Assert.Equal("You won. Well done!", GameObject.Find("Label").GetComponent<Text>().text);
    }

    [Fact]
    public void MoreGamesAsksTheAdsServiceForItsPage()
    {
        MainUIController hud = Level();
        // The request is checked through the log line that names the Default location.
        hud.ShowCBMoreApps();
        Assert.Contains("Chartboost: showMoreApps at Default", log.ToString());
    }
}
