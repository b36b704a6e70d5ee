/*
 * Checks the level pieces other than enemies: doors, coins and hats, hazards, platforms, occlusion
 * sprites, scenery scripts, music and a sound object kept across loads. Each test builds a scene,
 * moves the wizard or sets PixelData and PlayerPrefs directly, runs frames or seconds, and reads
 * the outcome from component fields, PlayerPrefs, the loaded level name and the captured console
 * log.
 */
using System.Collections.Generic;
using StandIn;
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
    [Fact]
    public void DoorsOpenOnlyWhenUnlockedAndTakeTheWizardThrough()
    {
        // Levels 0 and 1 are unlocked and 2 is not, so the exit door for level 0 opens and the
        // door for level 2 stays locked.
        PlayerPrefs.SetInt("UnlockedLevel_0", 1);
        PlayerPrefs.SetInt("UnlockedLevel_1", 1);
        // Town is only registered here; its door for level 1 at x 5 is used later to go back into
        // W01L01.
        Host.AddScene("Town", () => { Scenes.Level(); Door(1, false, 5f); });
        Door exit = null, locked = null;
        Level(() =>
        {
            exit = Door(0, true, 3f);
            locked = Door(2, false, -2f);
        });
        Host.AddScene("W01L02", () => { });
        Assert.False(exit.locked);
        Assert.True(locked.locked);
        Assert.False(exit.transform.FindChild("DoorLock").gameObject.activeSelf);
        Assert.True(locked.transform.FindChild("DoorLock").gameObject.activeSelf);

        // At the exit's x of 3 it becomes the closest door; at x 0, three units away, no door
        // counts.
        Wizard.position = new Vector3(3f, 0.5f);
        Host.Frames(2);
        Assert.Same(exit, WizardController.instance.m_closestDoor);
        Wizard.position = new Vector3(0f, 0.5f);
        Host.Frames(2);
        Assert.Null(WizardController.instance.m_closestDoor);

        // Opening a locked door leaves the scene on W01L01.
        locked.Open();
        Host.Frames(1);
        Assert.Equal("W01L01", Application.loadedLevelName);
        // Setting 7 coins first means the exit saves Coins as 7 and logs them in the levelcomplete
        // line, while also unlocking level 2 and loading Town.
        PixelData.coins = 7;
        exit.Open();
        Host.Frames(1);
        Assert.Equal("Town", Application.loadedLevelName);
        Assert.Equal(1, PlayerPrefs.GetInt("UnlockedLevel_2"));
        Assert.Equal(7, PlayerPrefs.GetInt("Coins"));
        Assert.Contains("Spil: levelcomplete levelname=W01L01, wizardused=0, coins=7", log.ToString());

        // The wizard leaves Town through Door1 from x 5; loading Town again puts him back at (5,
        // 0.5).
        Wizard.position = new Vector3(5f, 0.5f);
        GameObject.Find("Door1").GetComponent<Door>().Open();
        Host.Frames(1);
        Assert.Equal("W01L01", Application.loadedLevelName);
        Host.Load("Town");
        Assert.Equal(new Vector3(5f, 0.5f), Wizard.position);
    }

    [Fact]
    public void ACoinIsCollectedAfterItsDelayAndAHatBurstsIntoCoins()
    {
        Hat hat = null;
        Level(() =>
        {
            hat = Make<Hat>("Hat", 5f);
            hat.amountOfCoins = 3;
            hat.coinPrefab = Scenes.CoinPrefab();
        });
        Object.Instantiate(Scenes.CoinPrefab(), Wizard.position, Quaternion.identity);
        // A coin spawned on the wizard counts only after a delay: none at 0.3 seconds, one by 0.7,
        // with the coin gone and its sound playing.
        Host.Seconds(0.3f);
        Assert.Equal(0, PixelData.coins);
        Host.Seconds(0.4f);
        Assert.Equal(1, PixelData.coins);
        Assert.Empty(Host.FindAll("Coin(Clone)"));
        Assert.True(GameObject.Find("CoinSound").GetComponent<AudioSource>().isPlaying);

        // Walking onto the hat at x 5 destroys it and releases its 3 coins.
        Wizard.position = new Vector3(5f, 0.5f);
        Host.Frames(2);
        Assert.False(hat);
        Assert.Equal(3, Host.FindAll("Coin(Clone)").Length);
    }

    [Fact]
    public void LavaAndSpikesKillTheWizardAndBurnEnemies()
    {
        EnemyController burnt = null, spiked = null;
        Level(() =>
        {
            Make<Lava>("Lava", 3f);
            Make<Spikes>("Spikes", -3f);
            burnt = Enemy<SlimeController>(3f);
            spiked = Enemy<SlimeController>(-3f);
        });
        // The slimes placed on lava and spikes are already gone when Level returns.
        Assert.False(burnt);
        Assert.False(spiked);
        WizardLife life = Wizard.GetComponent<WizardLife>();
        Wizard.position = new Vector3(3f, 0.5f);
        Host.Frames(2);
        Assert.True(life.dead);
        // The wizard killed by lava is alive again 1.2 seconds later, then dies a second time on
        // the spikes.
        Host.Seconds(1.2f);
        Assert.False(life.dead);
        Wizard.position = new Vector3(-3f, 0.5f);
        Host.Frames(2);
        Assert.True(life.dead);
    }

    [Fact]
    public void MovingPlatformLoopsItsWaypointsAndCarriesTheWizard()
    {
        MovingPlatform platform = null;
        Level(() =>
        {
            // Made solid on the ground layer so the wizard can stand on it; the added taller
            // trigger collider, 1.2 high against 1, reaches above the top to sense a rider.
            platform = Make<MovingPlatform>("Platform", 0f, 2f, false);
            platform.gameObject.layer = Scenes.GroundLayer;
            platform.GetComponent<BoxCollider2D>().size = new Vector2(2f, 1f);
            BoxCollider2D rider = platform.gameObject.AddComponent<BoxCollider2D>();
            rider.isTrigger = true;
            rider.size = new Vector2(2f, 1.2f);
            platform.waypoints = new List<Vector3> { new Vector3(0f, 2f), new Vector3(4f, 2f) };
        });
        // Index 1 means heading for (4, 2); a second later it is back to index 0 with the platform
        // between x 0 and 0.5.
        Host.Seconds(0.55f);
        Assert.Equal(1, platform.currentWaypointIndex);
        Host.Seconds(1f);
        Assert.Equal(0, platform.currentWaypointIndex);
        Assert.InRange(platform.transform.position.x, 0f, 0.5f);

        // A rider on top becomes the platform's child, so the gap between their x positions holds
        // to three decimals while it moves; moving him off clears the parent.
        Wizard.position = platform.transform.position + new Vector3(0f, 1f);
        Host.Seconds(0.2f);
        Assert.Same(platform.transform, Wizard.parent);
        float behind = platform.transform.position.x - Wizard.position.x;
        Host.Seconds(0.3f);
        Assert.Equal(behind, platform.transform.position.x - Wizard.position.x, 3);
        Wizard.position = new Vector3(-2f, 0.5f);
        Host.Frames(2);
        Assert.Null(Wizard.parent);
    }

    [Fact]
    public void BouncingPlatformMakesTheWizardJump()
    {
        Level(() => Make<BouncingPlatform>("Pad", 3f, 0.5f, false));
        // Walking right onto the pad at x 3 bounces the wizard above y 1 within 0.8 seconds.
        Host.SetAxis("Horizontal", 1f);
        Host.Seconds(0.8f);
        Assert.True(Wizard.position.y > 1f);
    }

    [Fact]
    public void OcclusionSpriteFadesOutWhileTheWizardIsBehindIt()
    {
        SpriteRenderer sprite = null;
        Level(() =>
        {
            OcclussionSprite facade = Make<OcclussionSprite>("Facade", 3f, 0.5f, false);
            sprite = facade.gameObject.AddComponent<SpriteRenderer>();
        });
        // Behind the facade its alpha falls below 0.05 in 1.2 seconds; away from it, alpha returns
        // above 0.95 in another 1.2.
        Wizard.position = new Vector3(3f, 0.5f);
        Host.Seconds(1.2f);
        Assert.True(sprite.color.a < 0.05f);
        Wizard.position = new Vector3(-2f, 0.5f);
        Host.Seconds(1.2f);
        Assert.True(sprite.color.a > 0.95f);
    }

    [Fact]
    public void RotateTurnsAndEditorScriptsWorkOnlyWhenTheEditorSendsUpdate()
    {
        Sprite[] sprites = { new Sprite(), new Sprite() };
        GroundSpriteSwapper swapper = null;
        Scene("Scenery", () =>
        {
            Rotate wheel = new GameObject("Wheel").AddComponent<Rotate>();
            wheel.angle = new Vector3(0f, 0f, 1f);
            wheel.speed = 90f;
            new GameObject("Ground");
            GameObject tile = new GameObject("Tile");
            tile.transform.position = new Vector3(1.3f, 1.2f);
            tile.AddComponent<SpriteRenderer>();
            tile.AddComponent<FitToGrid>();
            swapper = tile.AddComponent<GroundSpriteSwapper>();
            swapper.groundSprites = sprites;
            swapper.switchSprite = true;
        });
        // At 90 degrees a second around z, one second turns the wheel to about 90.
        Host.Seconds(1f);
        Assert.InRange(GameObject.Find("Wheel").transform.eulerAngles.z, 88f, 92f);
        Transform tile = swapper.transform;
        // During play FitToGrid and the swapper leave the tile alone; only an explicit Update
        // message moves (1.3, 1.2) to (1.5, 1) and picks sprites[1].
        Assert.Equal(new Vector3(1.3f, 1.2f), tile.position);
        Assert.Null(tile.GetComponent<SpriteRenderer>().sprite);

        tile.gameObject.SendMessage("Update");
        Assert.Equal(new Vector3(1.5f, 1f), tile.position);
        Assert.Same(sprites[1], tile.GetComponent<SpriteRenderer>().sprite);
        // With group also set, the next Update picks sprites[0] and puts the tile under the Ground
        // object.
        swapper.switchSprite = swapper.group = true;
        tile.gameObject.SendMessage("Update");
        Assert.Same(sprites[0], tile.GetComponent<SpriteRenderer>().sprite);
        Assert.Equal("Ground", tile.parent.name);
    }

    [Fact]
    public void MusicPlaysTracksInTurnSilentWhileMutedAndCountsPlayTime()
    {
        // Clip lengths of 1 and 2 seconds set when the manager moves on: first, second by 1.1
        // seconds, first again 2 seconds later.
        AudioClip first = new AudioClip { length = 1f }, second = new AudioClip { length = 2f };
        Scene("Music", () =>
        {
            GameObject music = new GameObject("Music");
            music.AddComponent<AudioSource>().volume = 0.6f;
            music.AddComponent<MusicManager>().tracks = new List<AudioClip> { first, second };
        });
        AudioSource source = GameObject.Find("Music").GetComponent<AudioSource>();
        Host.Frames(1);
        Assert.Same(first, source.clip);
        Assert.True(source.isPlaying);
        Host.Seconds(1.1f);
        Assert.Same(second, source.clip);
        Host.Seconds(2f);
        Assert.Same(first, source.clip);
        // Muting sets volume to 0 in one frame; unmuting brings back the source's own 0.6.
        PixelData.muteAudio = true;
        Host.Frames(1);
        Assert.Equal(0f, source.volume);
        PixelData.muteAudio = false;
        Host.Frames(1);
        Assert.Equal(0.6f, source.volume);
        // After a little over three seconds of play, TimePlayed is saved as 4.
        Assert.Equal(4, PlayerPrefs.GetInt("TimePlayed"));
    }

    [Fact]
    public void OnlyTheFirstKeepSoundPlayingSurvivesSceneLoads()
    {
        Host.AddScene("B", () => new GameObject("Sound2").AddComponent<KeepSoundPlaying>());
        Scene("A", () => new GameObject("Sound1").AddComponent<KeepSoundPlaying>());
        // Loading B keeps Sound1 from A and removes the newer Sound2, leaving Sound1 as the
        // Instance.
        Host.Load("B");
        Host.Frames(1);
        Assert.NotNull(GameObject.Find("Sound1"));
        Assert.Null(GameObject.Find("Sound2"));
        Assert.Equal("Sound1", KeepSoundPlaying.Instance.name);
    }
}
