/*
 * Base for the game tests, giving each one a fresh game: the constructor points Host at a new
 * temporary PlayerPrefs file with seed 1, sends Console output into log and clears the static
 * PixelData and WizardController fields that outlive a test. Dispose puts the console back and
 * deletes the file. The helpers build scenes and objects: Scene registers a builder and loads it,
 * Level sets the first-start flag and builds the HUD level before the caller's objects, then runs
 * half a second. Tests run one at a time, since they share this static state.
 */
using System;
using System.IO;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game afresh on its own PlayerPrefs file and reads the game's log.
/// </summary>
public abstract class GameTest : IDisposable
{
    /// <summary>
    /// A new GUID per test keeps every test on its own prefs file.
    /// </summary>
    protected readonly string prefs = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");
    protected readonly StringWriter log = new StringWriter();
    readonly TextWriter m_out = Console.Out;

    protected GameTest()
    {
        Host.Reset(prefs);
        Host.Seed(1);
        // Saved in m_out first, so Dispose can restore the console.
        Console.SetOut(log);
        PixelData.paused = PixelData.muteAudio = false;
        PixelData.coins = PixelData.deaths = PixelData.selectedWizard = 0;
        WizardController.moveLeft = WizardController.moveRight = false;
    }

    public void Dispose()
    {
        Console.SetOut(m_out);
        File.Delete(prefs);
    }

    protected static Transform Wizard { get { return WizardController.instance.transform; } }

    protected static void Scene(string name, Action build)
    {
        Host.AddScene(name, build);
        Host.Load(name);
    }

    /// <summary>
    /// A level past the first-start panels, with the wizard landed on the ground at x 0.
    /// </summary>
    protected static MainUIController Level(Action build = null, string name = "W01L01")
    {
        MainUIController hud = null;
        // Set before loading so the scene starts past the first-start panels.
        PlayerPrefs.SetInt("FirstTimeInGame", 1);
        Scene(name, () =>
        {
            hud = Scenes.Level();
            build?.Invoke();
        });
        // Lets the wizard land before the test starts; every Level test therefore begins half a
        // second in.
        Host.Seconds(0.5f);
        return hud;
    }

    protected static T Enemy<T>(float x, float y = 0.5f) where T : EnemyController
    {
        GameObject go = Scenes.Body(new GameObject(typeof(T).Name), "Enemy", 0.6f, true);
        go.transform.position = new Vector3(x, y);
        T enemy = go.AddComponent<T>();
        enemy.health = 3;
        // Only enemy types with a public groundLayers field get it, set to a mask holding just the
        // ground layer; for the rest GetField returns null and the call is skipped.
        typeof(T).GetField("groundLayers")?.SetValue(enemy, (LayerMask)(1 << Scenes.GroundLayer));
        return enemy;
    }

    protected static T Make<T>(string name, float x, float y = 0.5f, bool trigger = true) where T : Component
    {
        GameObject go = new GameObject(name);
        go.transform.position = new Vector3(x, y);
        go.AddComponent<BoxCollider2D>().isTrigger = trigger;
        return go.AddComponent<T>();
    }

    protected static TextFromDialougSystem Label(string key)
    {
        Text label = new GameObject("Label").AddComponent<Text>();
        TextFromDialougSystem dialogue = label.gameObject.AddComponent<TextFromDialougSystem>();
        dialogue.text = label;
        dialogue.key = key;
        return dialogue;
    }

    protected static Transform Point(float x, float y)
    {
        GameObject point = new GameObject("Point");
        point.transform.position = new Vector3(x, y);
        return point.transform;
    }

    protected static Door Door(int levelID, bool levelExit, float x)
    {
        Door door = Make<Door>("Door" + levelID, x);
        door.levelID = levelID;
        door.levelExit = levelExit;
        // Door tests check this child's activeSelf to see the lock shown or hidden.
        new GameObject("DoorLock").transform.parent = door.transform;
        return door;
    }

    /// <summary>
    /// A shot prefab with a small collider, flying without gravity.
    /// </summary>
    protected static GameObject ShotPrefab<T>(string name) where T : Component
    {
        // The 0.2 collider is shrunk to 0.2 by 0.2 and gravity turned off so the shot flies level.
        GameObject shot = Scenes.Body(Host.Prefab(name), "Untagged", 0.2f);
        shot.GetComponent<BoxCollider2D>().size = new Vector2(0.2f, 0.2f);
        shot.GetComponent<Rigidbody2D>().gravityScale = 0f;
        shot.AddComponent<T>();
        return shot;
    }
}
