using System;
using System.IO;
using StandIn;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game afresh on its own PlayerPrefs file and reads the game's log.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly string prefs = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");
    protected readonly StringWriter log = new StringWriter();
    readonly TextWriter m_out = Console.Out;

    protected GameTest()
    {
        Host.Reset(prefs);
        Console.SetOut(log);
        PixelData.paused = PixelData.muteAudio = false;
        PixelData.coins = PixelData.deaths = 0;
        WizardController.moveLeft = WizardController.moveRight = false;
    }

    public void Dispose()
    {
        Console.SetOut(m_out);
        File.Delete(prefs);
    }
}
