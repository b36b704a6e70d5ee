/*
 * Places the old man at a checkpoint and picks his dialogue key from progress flags stored in
 * PlayerPrefs.
 */
using UnityEngine;
using System.Collections.Generic;

public class OldManController : WizardBehaviour {

	public TextFromDialougSystem dialouge;
	public List<Transform> Checkpoints = new List<Transform>();

	string[] levels = new string[] {
		"UnlockedLevel_11",
		"UnlockedLevel_21",
		"UnlockedLevel_31",
		"UnlockedLevel_40",
		"BeatFinalBoss"
	};
	
	string[] keys = new string[] {
		"pw.OldManBegins_1",
		"pw.OldManBegins_2",
		"pw.OldManBegins_3",
		"pw.OldManBegins_4",
		"pw.OldManBegins_5"
	};

	void Awake() {

		Debug.Log(PlayerPrefs.GetInt("UnlockedLevel_11"));

		transform.position = Checkpoints[0].position;
		dialouge.key = keys[0];

		// Later flags win: with UnlockedLevel_11 and UnlockedLevel_21 both set, he ends at
		// Checkpoints[2] with keys[1], so Checkpoints needs six entries.
		for (int i = 0; i < levels.Length; i++) {
			if(PlayerPrefs.GetInt(levels[i]) == 1) {
				transform.position = Checkpoints[i + 1].position;
				dialouge.key = keys[i];
				Debug.Log(dialouge.key);
			}
		}

	}

}
