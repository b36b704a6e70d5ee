/*
 * Sets a saved level-unlock flag each time this object starts.
 */
using UnityEngine;

public class UnlockCircus : MonoBehaviour {

	void Start() {
		PlayerPrefs.SetInt ("UnlockedLevel_50", 1);
	}

}
