/*
 * Runs once at startup. It turns vsync off, caps the frame rate at 60, runs first-run setup only
 * while the Setup preference is 0, loads saved data and then removes its own object.
 */
using System;
using UnityEngine;

public class PlayerPrefsCheck : MonoBehaviour
{
    private void Awake()
    {
        QualitySettings.vSyncCount = 0;
        Application.targetFrameRate = 60;
        if (PlayerPrefs.GetInt("Setup", 0) == 0)
        {
            PixelData.Setup();
            PlayerPrefs.SetInt("Setup", 1);
            PlayerPrefs.SetString("InstallDate", DateTime.UtcNow.ToString());
        }
        PixelData.LoadData();
        PixelData.sessionStarted = false;
        Destroy(gameObject);
    }
}
