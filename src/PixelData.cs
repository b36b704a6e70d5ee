/*
 * Holds static game state shared across scenes and mirrored in PlayerPrefs. LoadData reads the
 * saved values into the fields, and Save writes part of them back. Unlock flags are read and
 * written directly by key, so other scripts see them without calling LoadData. Setup wipes
 * PlayerPrefs and writes a starting state.
 */
using UnityEngine;
using System.Collections.Generic;

public static class PixelData {

	#region Constants
	public const string playerTag = "Player";
	public const string enemyTag = "Enemy";

	#endregion

	#region Player Variables

	public static int wizardHealth;
	public static int deaths;
	public static int coins;
	public static int totalLevels = 48;
	public static int[] unlockedLevels;
	public static bool paused;
	public static bool muteAudio;
	public static bool hasPlayed;
	public static int selectedWizard;

	#endregion
	#region Level Variables

	public static bool sessionStarted;	

	#endregion
	#region Functions

	public static void LoadData() {

		hasPlayed = PlayerPrefs.GetInt("HasPlayed", 0) == 0 ? false : true;
		muteAudio = PlayerPrefs.GetInt("MuteAudio", 0) == 0 ? false : true;
		selectedWizard = PlayerPrefs.GetInt("SelectedWizard", 0);
		deaths = PlayerPrefs.GetInt("Deaths", 0);		
		coins = PlayerPrefs.GetInt("Coins", 0);

		Debug.Log("ADDED COINS: " + PlayerPrefs.GetString("AddedCoins", "Nothing there :("));
		// Coins stored as a string under AddedCoins are added once and reset to "0", and Save
		// below stores the new total at once. int.Parse throws if that string is not an integer.
		coins += int.Parse(PlayerPrefs.GetString("AddedCoins", "0"));
		PlayerPrefs.SetString("AddedCoins", "0");

		Save();

		unlockedLevels = new int[totalLevels];

		for (int i = 0; i < totalLevels; i++) {
			unlockedLevels[i] = PlayerPrefs.GetInt("UnlockedLevel_" + i, 0);
		}

	}

	/// <summary>
	/// Writes only these four values: HasPlayed is written by NewGame and Setup, and unlock flags
	/// by UnlockLevel.
	/// </summary>
	public static void Save() {
		PlayerPrefs.SetInt("Deaths", deaths);
		PlayerPrefs.SetInt("Coins", coins);
		PlayerPrefs.SetInt("MuteAudio", muteAudio ? 1 : 0);
		PlayerPrefs.SetInt("SelectedWizard", selectedWizard);
	}

	public static void SetWizard(int wizardIndex) {
		selectedWizard = wizardIndex;
		PlayerPrefs.SetInt("SelectedWizard", selectedWizard);
	}

	public static List<bool> LoadWizards() {
		List<bool> wizards = new List<bool>();

		// Always returns eight entries, one per UnlockedWizard_ key, each false when its key is
		// absent or 0.
		for (int i = 0; i < 8; i++) {
			wizards.Add(PlayerPrefs.GetInt("UnlockedWizard_" + i, 0) == 0 ? false : true);
		}

		return wizards;
	}

	public static void NewGame () {
		PlayerPrefs.SetInt("HasPlayed", 1);
	}

	public static void SaveWizards(List<bool> wizards) {

		for (int i = 0; i < wizards.Count; i++) {
			PlayerPrefs.SetInt("UnlockedWizard_" + i, wizards[i] ? 1 : 0);
		}
	}

	public static void UnlockLevel(int levelID) {
		PlayerPrefs.SetInt("UnlockedLevel_" + levelID, 1);
	}
	
	public static void Setup() {
		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetInt("HasPlayed", 0);
		PlayerPrefs.SetInt("Deaths", 0);
		PlayerPrefs.SetInt("Coins", 999999999);

		for (int i = 0; i < totalLevels; i++) {
			PlayerPrefs.SetInt("UnlockedLevel_" + i, 0);
		}

		// Flag 50 lies beyond totalLevels, so LoadData never copies it into unlockedLevels; Door
		// reads such keys straight from PlayerPrefs.
		PlayerPrefs.SetInt("UnlockedLevel_1", 1);
		PlayerPrefs.SetInt("UnlockedLevel_42", 1);
		PlayerPrefs.SetInt("UnlockedLevel_43", 1);
		PlayerPrefs.SetInt("UnlockedLevel_44", 1);
		PlayerPrefs.SetInt("UnlockedLevel_45", 1);
		PlayerPrefs.SetInt("UnlockedLevel_46", 1);
		PlayerPrefs.SetInt("UnlockedLevel_50", 1);

		PlayerPrefs.SetInt("UnlockedWizard_0", 1);	
	}

	#endregion
}
