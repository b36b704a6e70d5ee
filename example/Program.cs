using System;
using System.IO;
using StandIn;
using UnityEngine;

/// <summary>
/// Does the host's part that Unity would do: fills the build list, starts from fresh saved data,
/// loads the splash screen and steps frames while a player goes through the first level.
/// </summary>
public static class Program
{
    static MainUIController s_hud;

    static void Hud(string step)
    {
        s_hud = GameObject.Find("Canvas").GetComponent<MainUIController>();
        Console.WriteLine("== " + step + " | HUD life " + s_hud.lifeText.text + ", coins " + s_hud.coinText.text + ", deaths " + s_hud.deathText.text);
    }

    /// <summary>
    /// Holds the axis toward a point while the condition lasts, as a player would.
    /// </summary>
    static void Walk(Transform wizard, Func<float> x, Func<bool> until)
    {
        for (int frame = 0; frame < 1200 && until(); frame++)
        {
            Host.SetAxis("Horizontal", Math.Sign(x() - wizard.position.x));
            Host.Frames(1);
        }
        Host.SetAxis("Horizontal", 0f);
    }

    public static void Main()
    {
        string prefs = Path.Combine(Path.GetTempPath(), "example-" + Guid.NewGuid() + ".prefs");
        Host.Reset(prefs);
        Host.Seed(1);
        Host.AddScene("Splash", Scenes.Splash);
        int town = Host.AddScene("Town", () => Scenes.Level());
        Host.AddScene("Title", Scenes.Title);
        Host.AddScene("W01L01", () => Scenes.FirstLevel(town));

        Host.Load("Splash");
        Host.Seconds(1.5f);
        Console.WriteLine("== splash image alpha " + GameObject.Find("Splash").GetComponent<UnityEngine.UI.Image>().color.a.ToString("0.00"));
        Host.Seconds(2f);
        Console.WriteLine("== scene " + Application.loadedLevelName + ", button " + GameObject.Find("StartText").GetComponent<UnityEngine.UI.Text>().text);
        GameObject.Find("TitleUI").GetComponent<TitleUIController>().GameButton();
        Host.Frames(2);
        Hud("scene " + Application.loadedLevelName + ", first-time panels open, paused " + PixelData.paused);
        s_hud.CloseButtonSizePanel();
        s_hud.CloseFirstTimeInTownPanel();
        Host.Frames(1);
        Hud("panels closed, paused " + PixelData.paused);

        Transform wizard = WizardController.instance.transform;
        Host.SetAxis("Horizontal", 1f);
        Host.Seconds(1f);
        Host.SetAxis("Horizontal", 0f);
        Host.Seconds(0.5f);
        Hud("walked right to x " + wizard.position.x.ToString("0.0"));
        Host.Press(KeyCode.W);
        Host.Seconds(0.4f);
        Hud("jumped to y " + wizard.position.y.ToString("0.0"));
        Host.Seconds(1.5f);
        Hud("landed at y " + wizard.position.y.ToString("0.0"));

        GameObject slime = GameObject.Find("Slime");
        while (slime)
        {
            Host.Press(KeyCode.Space);
            Host.Seconds(1f);
            Console.WriteLine("== shot, slime health " + (slime ? slime.GetComponent<SlimeController>().health.ToString() : "none"));
        }
        GameObject coin = GameObject.Find("Coin(Clone)");
        Hud("slime dropped a coin at x " + coin.transform.position.x.ToString("0.0"));
        Walk(wizard, () => coin.transform.position.x, () => coin);
        Hud("coin picked up");
        Walk(wizard, () => 14f, () => WizardController.instance.m_closestDoor == null);
        Host.Frames(1);
        Hud("at the door, door button shown " + s_hud.doorButton.activeSelf);
        s_hud.OpenDoor();
        Host.Frames(2);
        Hud("scene " + Application.loadedLevelName);
        File.Delete(prefs);
    }
}
