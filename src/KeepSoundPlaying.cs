/*
 * Keeps a single object alive across scene loads. The first instance registers itself and survives
 * loading, and any later copy destroys its own game object.
 */
using UnityEngine;

public class KeepSoundPlaying : WizardBehaviour {

    private static KeepSoundPlaying instance = null;

    public static KeepSoundPlaying Instance
    {
        get { return instance; }
    }

    private void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(this.gameObject);
            return;
        }
        else
        {
            instance = this;
        }
        DontDestroyOnLoad(this.gameObject);
    }
}
