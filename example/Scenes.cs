using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scenes of the run, made in code from the game's own scripts as Unity would load them from
/// scene files (blank sprites, no art).
/// </summary>
public static class Scenes
{
    public const int GroundLayer = 8;

    /// <summary>
    /// The objects with sounds that the scripts look up by name.
    /// </summary>
    public static void Sounds()
    {
        foreach (string name in new[] { "Shoot", "Jump", "Laugh1", "Laugh2", "Laugh3", "Hurt", "EnemyHurt", "CoinSound" })
            new GameObject(name).AddComponent<AudioSource>();
    }

    public static GameObject Ground(float x, float y, float width)
    {
        GameObject ground = new GameObject("Ground") { layer = GroundLayer };
        ground.transform.position = new Vector3(x, y);
        ground.AddComponent<BoxCollider2D>().size = new Vector2(width, 1f);
        return ground;
    }

    public static GameObject Particles(string name)
    {
        GameObject particles = StandIn.Host.Prefab(name);
        particles.AddComponent<ParticleSystem>().duration = 0.5f;
        return particles;
    }

    /// <summary>
    /// A body with a sprite, a solid collider of the given size and, when hurtful, a trigger.
    /// </summary>
    public static GameObject Body(GameObject go, string tag, float size, bool trigger = false)
    {
        go.tag = tag;
        go.AddComponent<SpriteRenderer>();
        go.AddComponent<Animator>();
        go.AddComponent<Rigidbody2D>();
        go.AddComponent<BoxCollider2D>().size = new Vector2(size, 1f);
        if (trigger)
            go.AddComponent<BoxCollider2D>().isTrigger = true;
        return go;
    }

    public static GameObject WizardPrefab()
    {
        GameObject fireball = StandIn.Host.Prefab("Fireball");
        fireball.AddComponent<SpriteRenderer>();
        Projectile projectile = fireball.AddComponent<Projectile>();
        projectile.onHitParticles = Particles("Sparks");
        fireball.GetComponent<Rigidbody2D>().gravityScale = 0f;
        fireball.GetComponent<BoxCollider2D>().size = new Vector2(0.2f, 0.2f);

        GameObject wizard = Body(StandIn.Host.Prefab("Wizard"), "Player", 0.6f);
        WizardController controller = wizard.AddComponent<WizardController>();
        controller.maxSpeed = 4f;
        controller.jumpForce = 400f;
        controller.doubleJump = true;
        controller.projectile = fireball;
        controller.groundLayers = 1 << GroundLayer;
        WizardLife life = wizard.AddComponent<WizardLife>();
        life.health = 3;
        life.particlesPrefab = Particles("Smoke");
        return wizard;
    }

    public static WizardSpawner Spawner(float x, float y)
    {
        GameObject spawner = new GameObject("Spawner");
        spawner.transform.position = new Vector3(x, y);
        WizardSpawner wizardSpawner = spawner.AddComponent<WizardSpawner>();
        wizardSpawner.wizardPrefabs = new List<GameObject> { WizardPrefab() };
        return wizardSpawner;
    }

    public static CameraController Camera()
    {
        GameObject camera = new GameObject("Main Camera");
        camera.AddComponent<Camera>();
        return camera.AddComponent<CameraController>();
    }

    static T Child<T>(GameObject parent, string name) where T : Component
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child.AddComponent<T>();
    }

    /// <summary>
    /// The HUD with its texts, buttons, panels, controls and scrollbars.
    /// </summary>
    public static MainUIController Hud()
    {
        GameObject canvas = new GameObject("Canvas");
        MainUIController hud = canvas.AddComponent<MainUIController>();
        hud.lifeText = Child<Text>(canvas, "Life");
        hud.coinText = Child<Text>(canvas, "Coins");
        hud.deathText = Child<Text>(canvas, "Deaths");
        hud.muteButtonImage = Child<Image>(canvas, "Mute");
        hud.doorButton = Child<Image>(canvas, "DoorButton").gameObject;
        hud.pausePanel = Child<Animator>(canvas, "PausePanel").gameObject;
        hud.settingsPanel = Panel(canvas, "SettingsPanel");
        hud.firstTimeInTownPanel = Panel(canvas, "FirstTimeInTownPanel");
        hud.firstTimeInGamePanel = Panel(canvas, "FirstTimeInGamePanel");
        hud.buttonSizePanel = Panel(canvas, "ButtonSizePanel");
        hud.circusPanel = Panel(canvas, "CircusPanel");
        hud.firstTimeInCircusPanel = Panel(canvas, "FirstTimeInCircusPanel");
        hud.sorryChallengePanel = Panel(canvas, "SorryChallengePanel");
        hud.notHappyWithButtonSizePanel = Panel(canvas, "NotHappyWithButtonSizePanel");
        hud.newWizardPanel = Panel(canvas, "NewWizardPanel");
        hud.buttonSizeScrollBar = Child<Scrollbar>(canvas, "ButtonSizeScrollbar");
        hud.buttonSizeScrollBar2 = Child<Scrollbar>(canvas, "FirstButtonSizeScrollbar");
        hud.leftControlls = Child<RectTransform>(canvas, "LeftControls");
        hud.rightControlls = Child<RectTransform>(canvas, "RightControls");
        hud.leftTestControlls = Child<RectTransform>(canvas, "LeftTestControls");
        hud.rightTestControlls = Child<RectTransform>(canvas, "RightTestControls");
        hud.leftTestControlls2 = Child<RectTransform>(canvas, "LeftTestControls2");
        hud.rightTestControlls2 = Child<RectTransform>(canvas, "RightTestControls2");
        return hud;
    }

    static GameObject Panel(GameObject canvas, string name)
    {
        GameObject panel = Child<Image>(canvas, name).gameObject;
        panel.SetActive(false);
        return panel;
    }

    public static GameObject CoinPrefab()
    {
        GameObject coin = Body(StandIn.Host.Prefab("Coin"), "Untagged", 0.5f);
        Coin pickup = coin.AddComponent<Coin>();
        pickup.activationDelay = 0.5f;
        pickup.particlesPrefab = Particles("CoinSparkle");
        coin.AddComponent<BoxCollider2D>().size = new Vector2(0.5f, 0.5f);
        return coin;
    }

    public static void Splash()
    {
        new GameObject("PlayerPrefsCheck").AddComponent<PlayerPrefsCheck>();
        GameObject splash = new GameObject("Splash");
        SplashScreenHandler handler = splash.AddComponent<SplashScreenHandler>();
        handler.image = splash.AddComponent<Image>();
        handler.image.color = new Color(1f, 1f, 1f, 0f);
        handler.endDelay = 3f;
        handler.destination = "Title";
    }

    public static void Title()
    {
        GameObject title = new GameObject("TitleUI");
        title.AddComponent<TitleUIController>().buttonText = Child<Text>(title, "StartText");
    }

    /// <summary>
    /// Ground, the spawner, the camera, the HUD and the sounds: what every level has.
    /// </summary>
    public static MainUIController Level()
    {
        Sounds();
        Ground(7f, -0.5f, 20f);
        Spawner(0f, 1f);
        Camera();
        return Hud();
    }

    public static void FirstLevel(int exitTo)
    {
        Level();
        GameObject slime = Body(new GameObject("Slime"), "Enemy", 0.8f, true);
        slime.transform.position = new Vector3(7f, 0.5f);
        SlimeController controller = slime.AddComponent<SlimeController>();
        controller.health = 2;
        controller.maxSpeed = 1f;
        controller.groundLayers = 1 << GroundLayer;
        controller.coinPrefab = CoinPrefab();
        controller.coinsToDrop = 1;

        GameObject exit = new GameObject("ExitDoor");
        exit.transform.position = new Vector3(14f, 0.5f);
        exit.AddComponent<BoxCollider2D>().isTrigger = true;
        Door door = exit.AddComponent<Door>();
        door.levelExit = true;
        door.levelID = exitTo;
    }
}
