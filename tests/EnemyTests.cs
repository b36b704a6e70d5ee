/*
 * Builds each enemy type in a level, sets its public fields inside the build callback so they hold
 * before the first frame, then runs time through Host and checks the game state that results. The
 * state read is health, Rigidbody2D velocity, facing (a negative localScale.x means turned),
 * sprite alpha, PlayerPrefs and spawned copies counted by their "(Clone)" names. Level from
 * GameTest already runs half a second before returning, so each timed assertion counts that half
 * second too. A destroyed object compares false, which is how kills are checked.
 */
using System;
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

public class EnemyTests : GameTest
{
    [Fact]
    public void HitsHurtAndTheLastDropsCoinsAndUnlocksTheBossDoor()
    {
        // The boss starts on 2 health, so one hit leaves it alive to check the hurt sound and hit
        // particles before a later hit kills it.
        SlimeController boss = null;
        Door door = null;
        Level(() =>
        {
            boss = Enemy<SlimeController>(5f);
            boss.health = 2;
            boss.boss = true;
            boss.coinsToDrop = 2;
            boss.coinPrefab = Scenes.CoinPrefab();
            boss.particlesOnHit = true;
            boss.particlesOnHitPrefab = Scenes.Particles("Hit");
            // Chained so the boss and the test hold the same door; Door(3, true, 10f) gets a
            // DoorLock child and starts locked, as checked below.
            boss.door = door = Door(3, true, 10f);
        });
        // The EnemyHurt sound object is part of the level Scenes.Level builds; its isPlaying flag
        // is the only trace the hurt sound leaves.
        AudioSource hurt = GameObject.Find("EnemyHurt").GetComponent<AudioSource>();
        boss.ApplyDamage(1);
        Assert.Equal(1, boss.health);
        Assert.True(hurt.isPlaying);
        // Exactly one Hit copy shows that particlesOnHit spawns its prefab once for the one hit.
        Assert.Single(Host.FindAll("Hit(Clone)"));
        // While paused, a hit must leave health at 1; unpausing before the next hit restores
        // normal damage.
        PixelData.paused = true;
        boss.ApplyDamage(1);
        Assert.Equal(1, boss.health);
        PixelData.paused = false;
        Assert.True(door.locked);

        // This hit takes health from 1 to 0; one frame lets the destroy run, after which the boss
        // compares false.
        boss.ApplyDamage(1);
        Host.Frames(1);
        Assert.False(boss);
        // coinsToDrop of 2 yields two Coin copies, and the boss's death unlocks its door and hides
        // the DoorLock child.
        Assert.Equal(2, Host.FindAll("Coin(Clone)").Length);
        Assert.False(door.locked);
        Assert.False(door.transform.FindChild("DoorLock").gameObject.activeSelf);

        // A second boss keeps Enemy's 3 health and is killed by a single 3-point hit; its door,
        // made without a DoorLock child, must still end unlocked.
        boss = Enemy<SlimeController>(6f);
        boss.boss = true;
        boss.door = door = Make<Door>("Door4", 12f);
        boss.ApplyDamage(3);
        Host.Frames(1);
        Assert.False(boss);
        Assert.False(door.locked);
    }

    [Fact]
    public void AnEnemyTouchingTheWizardHurtsHim()
    {
        // The slime starts 1.5 units right of the wizard, who then walks right into it; half a
        // second later his health reads 2.
        Level(() => Enemy<SlimeController>(1.5f));
        Host.SetAxis("Horizontal", 1f);
        Host.Seconds(0.5f);
        Assert.Equal(2, Wizard.GetComponent<WizardLife>().health);
    }

    [Fact]
    public void WalkersPatrolBetweenWallsAndTurn()
    {
        // Factories give every loop pass a fresh walker built inside its own scene, named Walk0 to
        // Walk5.
        Func<EnemyController>[] walkers =
        {
            () => Enemy<SlimeController>(3f), () => Enemy<BigZombieController>(3f), () => Enemy<NPCController>(3f),
            () => Enemy<FrankController>(3f), () => Enemy<GhostController>(3f), () => Enemy<SkeletonController>(3f)
        };
        for (int w = 0; w < walkers.Length; w++)
        {
            Func<EnemyController> make = walkers[w];
            EnemyController walker = null;
            Scene("Walk" + w, () =>
            {
                Scenes.Sounds();
                Scenes.Ground(3f, -0.5f, 8f);
                // The two walls stand at x -1.5 and 7.5 and are resized to 1 by 3 so the walker
                // runs into them instead of stepping over.
                Scenes.Ground(-1.5f, 1f, 1f).GetComponent<BoxCollider2D>().size = new Vector2(1f, 3f);
                Scenes.Ground(7.5f, 1f, 1f).GetComponent<BoxCollider2D>().size = new Vector2(1f, 3f);
                walker = make();
                walker.maxSpeed = 2f;
            });
            // Both bounds start at the spawn x of 3; reaching below 1 and above 5 while staying
            // within -1.2 and 7.2 means the walker turned at each wall instead of passing it.
            float min = 3f, max = 3f;
            bool turned = false;
            for (int i = 0; i < 600; i++)
            {
                Host.Frames(1);
                min = Math.Min(min, walker.transform.position.x);
                max = Math.Max(max, walker.transform.position.x);
                turned |= walker.transform.localScale.x < 0f;
            }
            // The walker's name, set by Enemy from its type, tells which of the six failed.
            Assert.True(turned, walker.name);
            Assert.InRange(min, -1.2f, 1f);
            Assert.InRange(max, 5f, 7.2f);
        }
    }

    [Fact]
    public void FrankSpeedsUpAfterEachHitAndGhostFadesInAndOut()
    {
        FrankController frank = null;
        GhostController ghost = null;
        Level(() =>
        {
            frank = Enemy<FrankController>(5f);
            frank.maxSpeed = 1f;
            frank.speedIncrement = 0.5f;
            ghost = Enemy<GhostController>(-2f);
            ghost.fadeRate = 0.05f;
        });
        // Each hit adds speedIncrement to maxSpeed: 1 becomes 1.5, then 2; two frames after each
        // hit let the change apply.
        frank.ApplyDamage(1);
        Host.Frames(2);
        Assert.Equal(1.5f, frank.maxSpeed);
        frank.ApplyDamage(1);
        Host.Frames(2);
        Assert.Equal(2f, frank.maxSpeed);

        SpriteRenderer sprite = ghost.GetComponent<SpriteRenderer>();
        // low starts at 1 and high at 0 so any reading moves them; with fadeRate 0.05, 120 frames
        // must cover a full fade below 0.05 and back above 0.95.
        float low = 1f, high = 0f;
        for (int i = 0; i < 120; i++)
        {
            Host.Frames(1);
            low = Math.Min(low, sprite.color.a);
            high = Math.Max(high, sprite.color.a);
        }
        Assert.True(low < 0.05f && high > 0.95f);
    }

    [Fact]
    public void SkeletonTurnsToTheWizardOnceHurt()
    {
        SkeletonController skeleton = null;
        Level(() =>
        {
            skeleton = Enemy<SkeletonController>(4f);
            skeleton.maxSpeed = 1f;
        });
        // Spawned at x 4, right of the wizard, the skeleton first walks right, away from him; one
        // hit and 0.2 seconds later it moves and faces left.
        Assert.True(skeleton.GetComponent<Rigidbody2D>().velocity.x > 0f);
        skeleton.ApplyDamage(1);
        Host.Seconds(0.2f);
        Assert.True(skeleton.GetComponent<Rigidbody2D>().velocity.x < 0f);
        Assert.True(skeleton.transform.localScale.x < 0f);
    }

    [Fact]
    public void BatWolfAndVampireHuntTheWizardInRange()
    {
        BatController bat = null;
        WolfController wolf = null;
        VampireController vampire = null;
        Level(() =>
        {
            bat = Enemy<BatController>(3f, 3f);
            bat.maxSpeed = 1f;
            // Gravity is off so the bat can fly straight at the wizard; after a second it must be
            // within 3 units of him.
            bat.GetComponent<Rigidbody2D>().gravityScale = 0f;
            wolf = Enemy<WolfController>(-3f);
            // At x -3 the wolf is inside its 4-unit hunting range, so takenDamage turns true
            // without any hit and its speed becomes attackSpeed 3.
            wolf.huntingRange = 4f;
            wolf.attackSpeed = 3f;
            vampire = Enemy<VampireController>(6f);
            // At x 6 the vampire is outside its 3-unit range, so it stays hidden at alpha 0 with
            // takenDamage false until it is moved to x 2.
            vampire.huntingRange = 3f;
            vampire.fadeRate = 0.1f;
            vampire.maxSpeed = 1f;
        });
        Host.Seconds(1f);
        Assert.True(Vector3.Distance(bat.transform.position, Wizard.position) < 3f);
        Assert.True(wolf.takenDamage);
        Assert.Equal(3f, wolf.maxSpeed);
        Assert.False(vampire.takenDamage);
        Assert.Equal(0f, vampire.GetComponent<SpriteRenderer>().color.a);

        vampire.transform.position = new Vector3(2f, 0.5f);
        Host.Seconds(0.2f);
        Assert.True(vampire.takenDamage);
        Assert.True(vampire.GetComponent<SpriteRenderer>().color.a > 0.5f);
        Assert.NotEqual(0f, vampire.GetComponent<Rigidbody2D>().velocity.x);
    }

    [Fact]
    public void DemonEyeballMonkeyAndRedWolfFireAtTheirRate()
    {
        DemonController demon = null;
        EyeballController eyeball = null;
        Level(() =>
        {
            // With Level's half second, 2 seconds pass before the counts: fireRate 1 gives the
            // demon 2 shots and fireRate 0.5 gives the eyeball 4, so fireRate acts as seconds
            // between shots.
            demon = Enemy<DemonController>(-4f, 3f);
            demon.GetComponent<Rigidbody2D>().gravityScale = 0f;
            demon.huntingRange = 5f;
            demon.fireRate = 1f;
            demon.maxSpeed = 1f;
            demon.projectile = ShotPrefab<EnemyProjectile>("DemonShot");
            eyeball = Enemy<EyeballController>(4f, 5f);
            eyeball.GetComponent<Rigidbody2D>().gravityScale = 0f;
            eyeball.huntingRange = 8f;
            eyeball.fireRate = 0.5f;
            eyeball.projectile = ShotPrefab<EnemyProjectile>("EyeShot");
        });
        Host.Seconds(1.5f);
        Assert.True(demon.takenDamage);
        // The demon flies right toward the wizard at exactly its maxSpeed of 1.
        Assert.Equal(1f, demon.GetComponent<Rigidbody2D>().velocity.x);
        Assert.Equal(2, Host.FindAll("DemonShot(Clone)").Length);
        // The eyeball at x 4 turns left to face the wizard, and its latest shot also flies left.
        Assert.True(eyeball.transform.localScale.x < 0f);
        Assert.Equal(4, Host.FindAll("EyeShot(Clone)").Length);
        Assert.True(Host.FindAll("EyeShot(Clone)").Last().GetComponent<Rigidbody2D>().velocity.x < 0f);

        MonkeyController monkey = null;
        Level(() =>
        {
            // At x 2.5 the monkey is inside its 3-unit attack range by the time Level returns, so
            // it stands still with its Attack bool set and a spinning banana already thrown.
            monkey = Enemy<MonkeyController>(2.5f);
            monkey.attackRange = 3f;
            monkey.fireRate = 1f;
            monkey.maxSpeed = 1f;
            monkey.projectile = ShotPrefab<EnemyProjectile>("Banana");
            RedWolfController redWolf = Enemy<RedWolfController>(8f, 3f);
            redWolf.GetComponent<Rigidbody2D>().gravityScale = 0f;
            Scenes.Ground(8f, 2f, 6f);
            // Same rate rule as the eyeball: 0.5 seconds between shots over 2 seconds gives 4 red
            // shots.
            redWolf.fireRate = 0.5f;
            redWolf.projectile = ShotPrefab<EnemyProjectile>("RedShot");
        }, "W01L02");
        Assert.True(monkey.GetComponent<Animator>().GetBool("Attack"));
        Assert.Equal(0f, monkey.GetComponent<Rigidbody2D>().velocity.x);
        Assert.NotEqual(0f, Host.FindAll("Banana(Clone)")[0].GetComponent<Rigidbody2D>().angularVelocity);
        Host.Seconds(1.5f);
        Assert.Equal(4, Host.FindAll("RedShot(Clone)").Length);
    }

    [Fact]
    public void TigerStaresThenLunges()
    {
        TigerController tiger = null;
        Level(() =>
        {
            // Inside its 3-unit range, the tiger is already attacking when Level returns; it stays
            // under speed 2 for 0.4 seconds, lunges above 10 by 0.7, and has stopped attacking by
            // 1.9.
            tiger = Enemy<TigerController>(-2.5f);
            tiger.attackRange = 3f;
            tiger.maxSpeed = 1f;
        });
        Assert.True(tiger.attacking);
        Host.Seconds(0.4f);
        Assert.True(Mathf.Abs(tiger.GetComponent<Rigidbody2D>().velocity.x) < 2f);
        Host.Seconds(0.3f);
        Assert.True(Mathf.Abs(tiger.GetComponent<Rigidbody2D>().velocity.x) > 10f);
        Host.Seconds(1.2f);
        Assert.False(tiger.attacking);
    }

    [Fact]
    public void ShotsHurtTheWizardAndDieOnContactOrPastTheirBounceLimit()
    {
        Level(() =>
        {
            Scenes.Ground(-3f, 0.5f, 1f);
            Scenes.Ground(-5f, 0.5f, 1f);
        });
        WizardLife life = Wizard.GetComponent<WizardLife>();
        // A zero cooldown lets each hit in this test count at once.
        life.hitCooldown = 0f;
        EnemyProjectile shot = ((GameObject)UnityEngine.Object.Instantiate(ShotPrefab<EnemyProjectile>("Shot"), new Vector3(3f, 0.5f), Quaternion.identity)).GetComponent<EnemyProjectile>();
        // The shot spawns at x 3 flying left at 10; within 0.4 seconds it reaches the wizard,
        // takes one health and is destroyed.
        shot.speed = -10f;
        Host.Frames(1);
        Assert.Equal(-10f, shot.GetComponent<Rigidbody2D>().velocity.x);
        Host.Seconds(0.4f);
        Assert.False(shot);
        Assert.Equal(2, life.health);

        EnemyProjectile bouncer = ((GameObject)UnityEngine.Object.Instantiate(ShotPrefab<EnemyProjectile>("Bouncer"), new Vector3(-1.5f, 0.5f), Quaternion.identity)).GetComponent<EnemyProjectile>();
        bouncer.speed = -10f;
        bouncer.bouncer = true;
        // Starting at -1.5 and flying left toward the ground block at -3, the bouncer counts one
        // bounce and survives within 0.2 seconds; a further contact past bounceLimit 1 destroys
        // it.
        bouncer.bounceLimit = 1;
        Host.Seconds(0.2f);
        Assert.Equal(1, bouncer.bounces);
        Assert.True(bouncer);
        Host.Seconds(0.2f);
        Assert.False(bouncer);

        SpitBallController spit = ((GameObject)UnityEngine.Object.Instantiate(ShotPrefab<SpitBallController>("HairBall"), new Vector3(4f, 0.5f), Quaternion.identity)).GetComponent<SpitBallController>();
        spit.transform.localScale = new Vector3(0.5f, 0.5f, 1f);
        spit.speed = -5f;
        // Ten frames grow the hairball's scale from 0.5 to 0.6; within a second it reaches the
        // wizard, takes his health from 2 to 1 and is gone.
        Host.Frames(10);
        Assert.Equal(0.6f, spit.transform.localScale.x, 3);
        Host.Seconds(1f);
        Assert.False(spit);
        Assert.Equal(1, life.health);
    }

    [Fact]
    public void KnightsBladeAndTreeRootsHurtTheWizard()
    {
        // The blade deals 2 on contact, so health falls from 3 to 1 within two frames.
        Level(() => Make<KnightsBlade>("Blade", 3f).damage = 2);
        WizardLife life = Wizard.GetComponent<WizardLife>();
        life.hitCooldown = 0f;
        Wizard.position = new Vector3(3f, 0.5f);
        Host.Frames(2);
        Assert.Equal(1, life.health);

        // Level loads a fresh scene, so the wizard and his life component must be fetched again.
        Level(() => Make<TreeRoots>("Roots", 3f), "W01L02");
        life = Wizard.GetComponent<WizardLife>();
        life.hitCooldown = 0f;
        Wizard.position = new Vector3(3f, 0.5f);
        // Roots hurt only after a delay: still 2 health about 0.85 seconds after he stands on
        // them, 1 by about 1.25.
        Host.Frames(3);
        Assert.Equal(2, life.health);
        Host.Seconds(0.8f);
        Assert.Equal(2, life.health);
        Host.Seconds(0.4f);
        Assert.Equal(1, life.health);
    }

    [Fact]
    public void KnightAttacksAndSpawnsAMinionAtMostEveryThreeSeconds()
    {
        KnightController knight = null;
        Level(() =>
        {
            knight = Enemy<KnightController>(3f);
            knight.attackRange = 5f;
            knight.maxSpeed = 1f;
            knight.minions = new[] { Host.Prefab("Minion") };
            knight.minionSpawnPoints = new[] { Point(6f, 2f).gameObject };
        });
        // Counting Level's half second, the first minion appears between 2.9 and 3.1 seconds, at
        // the (6, 2) spawn point; the next comes between 5.6 and 6.2, so spawns are about three
        // seconds apart.
        Host.Seconds(2.4f);
        Assert.Empty(Host.FindAll("Minion(Clone)"));
        Host.Seconds(0.2f);
        Assert.Single(Host.FindAll("Minion(Clone)"));
        Assert.Equal(new Vector3(6f, 2f), Host.FindAll("Minion(Clone)")[0].transform.position);
        Host.Seconds(2.5f);
        Assert.Single(Host.FindAll("Minion(Clone)"));
        Host.Seconds(0.6f);
        Assert.Equal(2, Host.FindAll("Minion(Clone)").Length);
    }

    [Fact]
    public void TreePutsRootsUnderTheWizardAndSendsBatsAndAVolley()
    {
        TreeController tree = null;
        Level(() =>
        {
            tree = Enemy<TreeController>(5f);
            tree.roots = new GameObject("Roots");
            tree.bat = Host.Prefab("Bat");
            tree.projectile = ShotPrefab<EnemyProjectile>("Shot");
            tree.projectileInstancePoint = Point(5f, 3f);
            tree.batSpwan = Point(4f, 4f);
            tree.batSpwan2 = Point(6f, 4f);
        });
        // By 3.1 seconds in all, the tree has sent two bats, one from each spawn point, put the
        // roots under the wizard's x and fired one shot.
        Host.Seconds(2.6f);
        Assert.Equal(2, Host.FindAll("Bat(Clone)").Length);
        Assert.True(tree.roots.activeSelf);
        Assert.Equal(Wizard.position.x, tree.roots.transform.position.x);
        Assert.Single(Host.FindAll("Shot(Clone)"));
        Host.Seconds(1f);
        // A second later the volley has grown to three shots flying left toward the wizard, and
        // the roots are still out; 2.5 seconds after that they are hidden again.
        Assert.Equal(3, Host.FindAll("Shot(Clone)").Length);
        Assert.True(Host.FindAll("Shot(Clone)")[0].GetComponent<Rigidbody2D>().velocity.x < 0f);
        Assert.True(tree.roots.activeSelf);
        Host.Seconds(2.5f);
        Assert.False(tree.roots.activeSelf);
    }

    [Fact]
    public void ReaperJumpsThenSendsFiveBatsAndFourShots()
    {
        ReaperController reaper = null;
        Level(() =>
        {
            reaper = Enemy<ReaperController>(4f);
            reaper.projectile = ShotPrefab<EnemyProjectile>("Shot");
            reaper.batsPrefab = Host.Prefab("Bat");
            reaper.jumpWidth = 1f;
            reaper.jumpHight = 5f;
            reaper.projectileInstancePoint = Point(4f, 3f);
            reaper.batSpawnPoint = Point(4f, 4f);
        });
        // Counting Level's half second, the reaper is still on the ground at 4.9 seconds and in
        // the air above 1 by 5.2.
        Host.Seconds(4.4f);
        Assert.Equal(0.5f, reaper.transform.position.y, 2);
        Host.Seconds(0.3f);
        Assert.True(reaper.transform.position.y > 1f);
        // After 8 more seconds five bats exist but no shots; the four shots come only in the
        // following 6 seconds.
        Host.Seconds(8f);
        Assert.Equal(5, Host.FindAll("Bat(Clone)").Length);
        Assert.Empty(Host.FindAll("Shot(Clone)"));
        Host.Seconds(6f);
        Assert.Equal(4, Host.FindAll("Shot(Clone)").Length);
    }

    [Fact]
    public void DeathWalksUpThenFiresVolleysAndIsSavedAsBeaten()
    {
        DeathController death = null;
        Level(() =>
        {
            death = Enemy<DeathController>(15f);
            death.maxSpeed = 0.2f;
            death.projectile = ShotPrefab<EnemyProjectile>("Shot");
            death.projectileInstancePoints.Add(Point(15f, 3f));
            death.projectileInstancePoints.Add(Point(15f, 4f));
            // Parenting the two fire points to death makes them move with it, so shots still start
            // at heights 3 and 4.
            death.projectileInstancePoints.ForEach(p => p.parent = death.transform);
        });
        // Death has already walked from x 15 past 14 toward the wizard when Level returns, before
        // firing any shot.
        Assert.True(death.transform.position.x < 14f);
        Assert.Empty(Host.FindAll("Shot(Clone)"));
        Host.Seconds(3f);
        GameObject[] shots = Host.FindAll("Shot(Clone)");
        Assert.True(shots.Length > 10);
        Assert.Contains(shots, s => s.transform.position.y == 3f);
        Assert.Contains(shots, s => s.transform.position.y == 4f);

        // With 1 health and placed beside the wizard, one Space press kills death, which stores
        // BeatFinalBoss as 1.
        death.health = 1;
        death.transform.position = new Vector3(3f, 0.5f);
        Host.Press(KeyCode.Space);
        Host.Seconds(0.5f);
        Assert.False(death);
        Assert.Equal(1, PlayerPrefs.GetInt("BeatFinalBoss"));
    }

    [Fact]
    public void StrongManChargesThenLeapsGuidedTowardTheWizard()
    {
        StrongManController strongMan = null;
        Level(() =>
        {
            strongMan = Enemy<StrongManController>(5f);
            strongMan.attackRange = 6f;
            strongMan.jumpRange = 3f;
            strongMan.maxSpeed = 2f;
            strongMan.jumpHight = 6f;
            strongMan.jumpWidth = 3f;
            strongMan.guideAmmount = 10f;
        });
        // Within attack range, the strong man charges left at exactly -maxSpeed, -2, once Level
        // returns.
        Assert.True(strongMan.attacking);
        Assert.Equal(-2f, strongMan.GetComponent<Rigidbody2D>().velocity.x);
        Host.Seconds(1.5f);
        // At 2 seconds in all he is still on the ground; the next 60 frames must show the leap
        // above 1.5 and, with guideAmmount 10, a leftward speed past -3.5 toward the wizard.
        Assert.Equal(0.5f, strongMan.transform.position.y, 2);
        float peak = 0f, fastest = 0f;
        for (int i = 0; i < 60; i++)
        {
            Host.Frames(1);
            peak = Math.Max(peak, strongMan.transform.position.y);
            fastest = Math.Min(fastest, strongMan.GetComponent<Rigidbody2D>().velocity.x);
        }
        Assert.True(peak > 1.5f);
        Assert.True(fastest < -3.5f);
    }

    [Fact]
    public void BeardWomanSpitsThreeHairballsAVolleyEveryThreeSeconds()
    {
        Level(() =>
        {
            BeardWomanController beardWoman = Enemy<BeardWomanController>(4f);
            beardWoman.attackRange = 5f;
            beardWoman.maxSpeed = 1f;
            beardWoman.hairBallPrefab = ShotPrefab<SpitBallController>("HairBall");
            beardWoman.spitPoint = Point(3.5f, 2f);
        });
        // One hairball is out when Level returns and three a second later, while she has walked
        // left of 3.5.
        Assert.Single(Host.FindAll("HairBall(Clone)"));
        Host.Seconds(1f);
        Assert.Equal(3, Host.FindAll("HairBall(Clone)").Length);
        Assert.True(GameObject.Find("BeardWomanController").transform.position.x < 3.5f);
        Assert.True(Host.FindAll("HairBall(Clone)")[0].GetComponent<Rigidbody2D>().velocity.x < 0f);
        Host.Seconds(1.4f);
        // No new hairball by 2.9 seconds in all, a fourth by 3.1, so the next volley starts about
        // three seconds after the first.
        Assert.Equal(3, Host.FindAll("HairBall(Clone)").Length);
        Host.Seconds(0.2f);
        Assert.Equal(4, Host.FindAll("HairBall(Clone)").Length);
    }
}
