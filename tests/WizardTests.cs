/*
 * Tests the wizard in play: spawning, movement, jumping, shooting from the object pool, pausing,
 * projectile hits, damage and respawn, interstitial timing, checkpoints and the camera. Most tests
 * start from Level() and take the wizard's transform and body. They feed input through
 * Host.SetAxis and Host.Press and advance frames or seconds before checking positions, velocities
 * and log lines. Static flags such as WizardController.moveRight and PixelData.paused are set or
 * read directly, so they act as state shared by input, the HUD and physics.
 */
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

public class WizardTests : GameTest
{
    [Fact]
    public void SpawnerPutsTheSelectedWizardAtItsCheckpointOrTheSavedPosition()
    {
        // With wizard 1 selected, the spawner places Witch at its point (2, 3), creates no object
        // named Wizard, and puts a Checkpoint object at the same spot.
        PixelData.selectedWizard = 1;
        Scene("W01L02", () =>
        {
            Scenes.Sounds();
            GameObject witch = Scenes.WizardPrefab();
            witch.name = "Witch";
            Scenes.Spawner(2f, 3f).wizardPrefabs.Add(witch);
        });
        Assert.Equal(new Vector3(2f, 3f), GameObject.Find("Witch").transform.position);
        Assert.Null(GameObject.Find("Wizard"));
        Assert.Equal(new Vector3(2f, 3f), GameObject.Find("Checkpoint").transform.position);

        // A Vector3 saved under the scene's name replaces the spawn point on the next load.
        PlayerPrefsPro.SetVector3("W01L02", new Vector3(5f, 1f, 0f));
        Host.Load("W01L02");
        Assert.Equal(new Vector3(5f, 1f), GameObject.Find("Witch").transform.position);
    }

    [Fact]
    public void AxisAndTouchMoveAndTurnTheWizard()
    {
        Level();
        Rigidbody2D body = Wizard.GetComponent<Rigidbody2D>();
        Host.SetAxis("Horizontal", -1f);
        // A full left axis gives a velocity of -4; within 0.5 s the wizard passes x = -1.5, and
        // turning flips localScale.x to -1.
        Host.Seconds(0.5f);
        Assert.Equal(-4f, body.velocity.x);
        Assert.True(Wizard.position.x < -1.5f);
        Assert.False(WizardController.instance.m_facingRight);
        Assert.Equal(-1f, Wizard.localScale.x);

        // With the left axis still held, the touch flag gives a velocity of 4 and turns the wizard
        // right.
        WizardController.moveRight = true;
        Host.Seconds(0.1f);
        Assert.Equal(4f, body.velocity.x);
        Assert.Equal(1f, Wizard.localScale.x);
    }

    [Fact]
    public void WJumpsFromTheGroundAndAgainInTheAirOnlyWithDoubleJump()
    {
        Level();
        Rigidbody2D body = Wizard.GetComponent<Rigidbody2D>();
        WizardController.instance.doubleJump = false;
        // A ground jump sets vertical speed to 8; with doubleJump off, a second press 0.3 s later
        // does not raise it, and 2 s later the wizard rests at y = 0.5.
        Host.Press(KeyCode.W);
        Host.Frames(1);
        Assert.Equal(8f, body.velocity.y, 3);
        Host.Seconds(0.3f);
        float rising = body.velocity.y;
        Host.Press(KeyCode.W);
        Host.Frames(1);
        Assert.True(body.velocity.y < rising);
        Host.Seconds(2f);
        Assert.Equal(0.5f, Wizard.position.y, 3);

        // With doubleJump on, the same mid-air press sets the speed back to 8.
        WizardController.instance.doubleJump = true;
        Host.Press(KeyCode.W);
        Host.Seconds(0.3f);
        Host.Press(KeyCode.W);
        Host.Frames(1);
        Assert.Equal(8f, body.velocity.y, 3);
    }

    [Fact]
    public void SpaceFiresAPooledProjectileTheWayTheWizardFaces()
    {
        Level();
        // Three frames of left input turn the wizard. The shot then takes one of 50 pooled
        // fireballs, moves at -10 from 0.5 left of the wizard, and plays the Shoot sound.
        Host.SetAxis("Horizontal", -1f);
        Host.Frames(3);
        Host.SetAxis("Horizontal", 0f);
        Host.Press(KeyCode.Space);
        Host.Frames(1);
        Pool pool = PoolManager.pools["Fireball"];
        Assert.Equal(50, pool.objects.Count);
        Assert.Single(pool.objects, o => o.activeSelf);
        GameObject shot = pool.objects[0];
        Assert.Equal(-10f, shot.GetComponent<Rigidbody2D>().velocity.x);
        Assert.Equal(Wizard.position.x - 0.5f, shot.transform.position.x, 3);
        Assert.True(GameObject.Find("Shoot").GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void PoolSetupKeepsItsPoolsAcrossLoadsAndHandsOutCopiesInTurn()
    {
        GameObject spark = Scenes.Particles("Spark");
        Host.AddScene("Next", () => { });
        Scene("Pools", () =>
        {
            PoolSetup setup = new GameObject("Pools").AddComponent<PoolSetup>();
            // Two copies per pool; after another scene loads, both still exist.
            setup.sizePerPool = 2;
            setup.poolablePrefabs.Add(spark);
        });
        Host.Load("Next");
        Pool pool = PoolManager.pools["Spark"];
        Assert.All(pool.objects, o => Assert.True(o));
        // The three requests reuse the copies in turn, so the third lands on the first copy at x =
        // 3 and the second copy stays at x = 2.
        PoolManager.GetInstance("Spark", new Vector3(1f, 0f));
        PoolManager.GetInstance("Spark", new Vector3(2f, 0f));
        PoolManager.GetInstance("Spark", new Vector3(3f, 0f));
        Assert.Equal(new[] { 3f, 2f }, pool.objects.Select(o => o.transform.position.x));
        Assert.True(pool.objects[0].GetComponent<ParticleSystem>().isPlaying);
        PoolManager.GetInstance("Nothing");
        Assert.Contains("Please make sure a Pool is specified.", log.ToString());
    }

    [Fact]
    public void PauseStopsMovingJumpingShootingAndProjectiles()
    {
        Level();
        Rigidbody2D body = Wizard.GetComponent<Rigidbody2D>();
        Host.Press(KeyCode.Space);
        Host.Frames(1);
        GameObject shot = PoolManager.pools["Fireball"].objects[0];
        // Escape pauses the game. While paused, input neither moves, jumps nor fires, and the live
        // fireball's velocity is held at zero; unpausing gives it back its speed of 10.
        Host.Press(KeyCode.Escape);
        Host.SetAxis("Horizontal", 1f);
        Host.Frames(1);
        Assert.True(PixelData.paused);
        Vector3 at = Wizard.position;
        Host.Press(KeyCode.W);
        Host.Frames(1);
        Host.Press(KeyCode.Space);
        Host.Seconds(0.5f);
        Assert.Equal(at, Wizard.position);
        Assert.Equal(Vector2.zero, body.velocity);
        Assert.Single(PoolManager.pools["Fireball"].objects, o => o.activeSelf);
        Assert.Equal(Vector2.zero, shot.GetComponent<Rigidbody2D>().velocity);

        Host.Press(KeyCode.Escape);
        Host.Frames(1);
        Assert.Equal(10f, shot.GetComponent<Rigidbody2D>().velocity.x);
    }

    [Fact]
    public void ProjectileHurtsAnEnemyAndVanishesOnAShieldAndOutOfView()
    {
        SlimeController slime = null;
        Level(() =>
        {
            // The slime sits to the right at x = 3 and the shield to the left at x = -3.
            slime = Enemy<SlimeController>(3f);
            GameObject shield = new GameObject("Shield") { tag = "Shield" };
            shield.transform.position = new Vector3(-3f, 0.5f);
            shield.AddComponent<BoxCollider2D>();
        });
        GameObject[] shots = PoolManager.pools["Fireball"].objects.ToArray();
        // The first shot drops the slime's health to 2, deactivates, and leaves one Sparks clone.
        Host.Press(KeyCode.Space);
        Host.Seconds(0.5f);
        Assert.Equal(2, slime.health);
        Assert.False(shots[0].activeSelf);
        Assert.Single(Host.FindAll("Sparks(Clone)"));

        // Turning left and firing into the shield deactivates that shot without sparks.
        Host.SetAxis("Horizontal", -1f);
        Host.Frames(2);
        Host.SetAxis("Horizontal", 0f);
        Host.Press(KeyCode.Space);
        Host.Seconds(0.5f);
        Assert.False(shots[1].activeSelf);
        Assert.Empty(Host.FindAll("Sparks(Clone)"));

        // With the slime lifted out of the path, the fourth shot is still active after 0.3 s and
        // gone by 1.3 s.
        slime.health = 100;
        slime.transform.position = new Vector3(3f, 5f);
        Host.Press(KeyCode.Space);
        Host.SetAxis("Horizontal", 1f);
        Host.Frames(3);
        Host.SetAxis("Horizontal", 0f);
        Host.Press(KeyCode.Space);
        Host.Seconds(0.3f);
        Assert.True(shots[3].activeSelf);
        Host.Seconds(1f);
        Assert.False(shots[3].activeSelf);
    }

    [Fact]
    public void DamageHasACooldownAndDeathRespawnsAtTheCheckpoint()
    {
        Level();
        WizardLife life = Wizard.GetComponent<WizardLife>();
        Assert.Contains("Spil: levelstart levelname=W01L01, wizardused=0", log.ToString());
        // Two hits in a row cost one life, from 3 to 2, because of the cooldown; after 1.1 s the
        // next hit lands.
        life.ApplyDamage();
        life.ApplyDamage();
        Assert.Equal(2, life.health);
        Host.Seconds(1.1f);
        life.ApplyDamage();
        Assert.Equal(1, life.health);

        Wizard.position = new Vector3(4f, 0.5f);
        // Zero health marks both the life and the controller dead, halves the time scale and logs
        // the death. About a second later the wizard respawns at x = 0 with 3 health, normal time,
        // and Deaths saved as 1.
        life.health = 0;
        Host.Frames(1);
        Assert.True(life.dead);
        Assert.True(WizardController.instance.dead);
        Assert.Equal(0.5f, Time.timeScale);
        Assert.Contains("Spil: playerdeath levelname=W01L01", log.ToString());
        Host.Seconds(0.9f);
        Assert.True(life.dead);
        Host.Seconds(0.2f);
        Assert.False(life.dead);
        Assert.Equal(3, life.health);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(0f, Wizard.position.x, 3);
        Assert.Equal(1, PlayerPrefs.GetInt("Deaths"));
    }

    [Fact]
    public void InterstitialShowsOnTheNamedDeathsForNonPayingPlayersOnly()
    {
        Level();
        WizardLife life = Wizard.GetComponent<WizardLife>();
        // Each case gives the death count before dying, the paying flag and whether the ad shows:
        // 30 shows for a non-paying player, 15 and 31 do not, and 45 does not for a paying one.
        foreach ((int deaths, int paying, bool shown) in new[] { (30, 0, true), (15, 0, false), (31, 0, false), (45, 1, false) })
        {
            // Clearing the log keeps each case from seeing an earlier ad line.
            log.GetStringBuilder().Clear();
            PixelData.deaths = deaths;
            PlayerPrefs.SetInt("payingUser", paying);
            life.health = 0;
            Host.Frames(1);
            Assert.Equal(shown, log.ToString().Contains("Chartboost: showInterstitial at Game Over"));
            Host.Seconds(1.1f);
            Assert.Equal(deaths + 1, PixelData.deaths);
        }
    }

    [Fact]
    public void TouchingACheckpointMovesTheRespawnPoint()
    {
        Level(() =>
        {
            Checkpoint flag = Make<Checkpoint>("Flag", 3f);
            GameObject sparkle = new GameObject("Sparkle");
            sparkle.AddComponent<ParticleSystem>();
            sparkle.transform.parent = flag.transform;
        });
        Host.SetAxis("Horizontal", 1f);
        // Walking right for 0.7 s reaches the flag at x = 3, which moves the Checkpoint object
        // there and plays its child particles.
        Host.Seconds(0.7f);
        Assert.Equal(new Vector3(3f, 0.5f), GameObject.Find("Checkpoint").transform.position);
        Assert.True(GameObject.Find("Sparkle").GetComponent<ParticleSystem>().isPlaying);
    }

    [Fact]
    public void CameraFollowsTheWizardAPointOfInterestTakesItAndQuitSaves()
    {
        Transform lookout = null;
        Level(() =>
        {
            lookout = Point(20f, 5f);
            PointOfInterest area = Make<PointOfInterest>("Area", 6f, 0.5f, false);
            area.GetComponent<BoxCollider2D>().size = new Vector2(6f, 2f);
            area.pointOfInterest = lookout;
        });
        Transform camera = CameraController.Instance.transform;
        Host.Seconds(3f);
        // With no input the camera settles 1.25 above the wizard within 3 s.
        Assert.True(Vector3.Distance(Wizard.position + new Vector3(0f, 1.25f), camera.position) < 0.01f);

        // Walking into the area at x = 6 makes its lookout the target, and the camera settles at
        // (20, 6.25) with the same 1.25 offset; moving the wizard out makes the wizard the target
        // again.
        Host.SetAxis("Horizontal", 1f);
        Host.Seconds(1f);
        Host.SetAxis("Horizontal", 0f);
        Assert.Same(lookout, CameraController.Instance.target);
        Host.Seconds(3f);
        Assert.True(Vector3.Distance(new Vector3(20f, 6.25f), camera.position) < 0.01f);
        Wizard.position = new Vector3(0f, 0.5f);
        Host.Frames(2);
        Assert.Same(Wizard, CameraController.Instance.target);

        PixelData.coins = 42;
        // Quitting saves the current coins to Coins.
        Host.Quit();
        Assert.Equal(42, PlayerPrefs.GetInt("Coins"));
    }
}
