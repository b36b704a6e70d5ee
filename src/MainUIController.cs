/*
 * Drives the in-game HUD and menus. Start sizes the on-screen controls from the saved
 * ControllsSize and shows panels that appear only once, each tracked by a PlayerPrefs flag. Each
 * frame, Update refreshes the life, coin and death counts from PixelData, the mute tint and the
 * door button. The public methods serve as UI callbacks that toggle panels and PixelData.paused,
 * load scenes, set WizardController's static move flags and start circus challenges. While
 * changeingButtonSize is true, every frame saves the scrollbar value and applies it to both the
 * test and the live controls.
 */
using System;
using UnityEngine;
using ChartboostSDK;
using SmartLocalization;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class MainUIController : MonoBehaviour {

	public GameObject pausePanel;
	public GameObject settingsPanel;
	public GameObject firstTimeInTownPanel;
	public GameObject firstTimeInGamePanel;
	public GameObject buttonSizePanel;
	public GameObject circusPanel;
	public GameObject firstTimeInCircusPanel;
	public GameObject sorryChallengePanel;
	public GameObject notHappyWithButtonSizePanel;
	public GameObject newWizardPanel;
	public Text lifeText;
	public Text coinText;
	public Text deathText;
	public Image muteButtonImage;
	public GameObject doorButton;
	public SpikeWall spikeWall;
	public LevelGenerator levelGenerator;
	public bool startButtonConfig;

	//Sliders
	public Scrollbar buttonSizeScrollBar;
	public Scrollbar buttonSizeScrollBar2;

	//Controls
	public float leftOriginalWidth = 338;
	public float rightOriginalWidth = 347;
	public float leftOriginalHeight = 355;
	public float rightOriginalHeight = 354;
	public RectTransform leftControlls;
	public RectTransform rightControlls;
	public RectTransform leftTestControlls;
	public RectTransform rightTestControlls;
	public RectTransform leftTestControlls2;
	public RectTransform rightTestControlls2;

	public bool changeingButtonSize;


	private void Start() {
		// The size is multiplied by 2, so the default 0.5 keeps the original size. For example,
		// 0.25 makes the left control 0.25*2*338 = 169 wide, and a scrollbar value of 1 doubles
		// it.
		float value = PlayerPrefs.GetFloat ("ControllsSize", 0.5f);
		leftControlls.sizeDelta = new Vector2 (value * 2f * leftOriginalWidth, value * 2f * leftOriginalHeight);
		rightControlls.sizeDelta = new Vector2 (value * 2f * rightOriginalWidth, value * 2f * rightOriginalHeight);

		// Shown only once, only in scenes whose name contains "Select", and only after coins pass
		// 50.
		if (PixelData.coins > 50 && PlayerPrefs.GetInt("DisplayedShopModal", 0) == 0 && Application.loadedLevelName.Contains("Select")) {
			newWizardPanel.SetActive(true);
			PlayerPrefs.SetInt ("DisplayedShopModal", 1);
		}

		if (Application.loadedLevelName.Contains ("Town") && PlayerPrefs.GetInt ("FirstTimeInTown", 0) == 0) {
			firstTimeInTownPanel.SetActive (true);
			PlayerPrefs.SetInt ("FirstTimeInTown", 1);
		}

		// On first launch the game pauses and opens both the first-time panel and the button-size
		// editor. startButtonConfig makes the editor use the second scrollbar and test controls.
		// The flag is saved right away, so this happens only once.
		if (PlayerPrefs.GetInt ("FirstTimeInGame", 0) == 0) {

			notHappyWithButtonSizePanel.SetActive (true);
			changeingButtonSize = true;
			startButtonConfig = true;
			firstTimeInGamePanel.SetActive (true);
			PlayerPrefs.SetInt ("FirstTimeInGame", 1);
			PixelData.paused = true;
		}

		// The circus panel shows on every load of a circus scene; its intro panel shows only once.
		if (Application.loadedLevelName.Contains ("RandomCircusLevel")) {
			circusPanel.SetActive (true);

			if (PlayerPrefs.GetInt ("FirstTimeInCircus", 0) == 0) {
				firstTimeInCircusPanel.SetActive (true);
				PlayerPrefs.SetInt ("FirstTimeInCircus", 1);
			}
		}


			
	}

	private void Update() {
		if (changeingButtonSize)
			ChangeButtonSize();

		lifeText.text = PixelData.wizardHealth + "";
		coinText.text = PixelData.coins + "";
		deathText.text = PixelData.deaths + "";

		if (PixelData.muteAudio) {
			muteButtonImage.color = new Color (0.5f, 0.5f, 0.5f);
		} else {
			muteButtonImage.color = new Color (1,1,1);
		}

		// The door button is visible only while the wizard has a closest door, which OpenDoor
		// relies on being non-null.
		if (WizardController.instance.m_closestDoor != null) {
			doorButton.SetActive (true);
		} else {
			doorButton.SetActive (false);
		}
	}

	/// <summary>
	/// startButtonConfig picks the source: first-launch setup reads the second scrollbar and
	/// resizes the second test controls, while the settings panel reads the first. The value is
	/// saved and then read back to resize the live controls, so the live and test controls stay the
	/// same size.
	/// </summary>
	public void ChangeButtonSize() {

		if (startButtonConfig) {

			leftTestControlls2.sizeDelta = new Vector2 (buttonSizeScrollBar2.value * 2f * leftOriginalWidth, buttonSizeScrollBar2.value * 2f * leftOriginalHeight);
			rightTestControlls2.sizeDelta = new Vector2 (buttonSizeScrollBar2.value * 2f * rightOriginalWidth, buttonSizeScrollBar2.value * 2f * rightOriginalHeight);

			PlayerPrefs.SetFloat ("ControllsSize", buttonSizeScrollBar2.value);

		} else {

			leftTestControlls.sizeDelta = new Vector2 (buttonSizeScrollBar.value * 2f * leftOriginalWidth, buttonSizeScrollBar.value * 2f * leftOriginalHeight);
			rightTestControlls.sizeDelta = new Vector2 (buttonSizeScrollBar.value * 2f * rightOriginalWidth, buttonSizeScrollBar.value * 2f * rightOriginalHeight);
			PlayerPrefs.SetFloat ("ControllsSize", buttonSizeScrollBar.value);
		}


		float value = PlayerPrefs.GetFloat ("ControllsSize", 0.5f);
		leftControlls.sizeDelta = new Vector2 (value * 2f * leftOriginalWidth, value * 2f * leftOriginalHeight);
		rightControlls.sizeDelta = new Vector2 (value * 2f * rightOriginalWidth, value * 2f * rightOriginalHeight);
	}

	public void LoadStore () {
		PixelData.paused = false;
		// ExitShop reads this scene index back to return here after the shop.
		PlayerPrefs.SetInt("levelBeforeShop", Application.loadedLevel);
		Application.LoadLevel ("Shop");
	}

	public void LoadTown() {
		PixelData.paused = false;
		Application.LoadLevel ("Town");
	}

	/// <summary>
	/// The panel animator's Paused bool is kept matching PixelData.paused.
	/// </summary>
	public void LoadPausePanel() {
		if (PixelData.paused) {
			PixelData.paused = false;
			pausePanel.GetComponent<Animator> ().SetBool ("Paused", false);
		}

		else {
			PixelData.paused = true;
			pausePanel.GetComponent<Animator> ().SetBool ("Paused", true);
		}
	}

	public void ShowCBMoreApps() {
		Chartboost.showMoreApps (CBLocation.Default);
	}

	public void OpenDoor() {
		WizardController.instance.m_closestDoor.Open();
	}

	/// <summary>
	/// Pressing one direction clears the other, and releasing either clears both, so the two flags
	/// are never both true from these calls.
	/// </summary>
	public void SetLeftBoolTrue() {
		WizardController.moveLeft = true;
		WizardController.moveRight = false;
	}

	public void SetLeftBoolFalse() {
		WizardController.moveLeft = false;
		WizardController.moveRight = false;
	}

	public void SetRightBoolTrue() {
		WizardController.moveRight = true;
		WizardController.moveLeft = false;
	}

	public void SetRightBoolFalse() {
		WizardController.moveRight = false;
		WizardController.moveLeft = false;
	}

	public void SetMute() {
		PixelData.muteAudio = !PixelData.muteAudio;
	}

	public void CloseNewWizardPanel() {
		newWizardPanel.SetActive (false);
	}

	public void ShowSettingsPanel() {
		settingsPanel.SetActive(true);
	}

	public void CloseSetingsPanel() {
		settingsPanel.SetActive(false);
	}

	/// <summary>
	/// Also hides the first-time-in-game panel opened on first launch.
	/// </summary>
	public void CloseFirstTimeInTownPanel() {
		firstTimeInTownPanel.SetActive (false);
        firstTimeInGamePanel.SetActive(false);
	}

	public void CloseNotHappyWithControlls() {
		notHappyWithButtonSizePanel.SetActive (false);
	}

	public void ShowButtonSizePanel() {
		buttonSizePanel.SetActive (true);
		changeingButtonSize = true;
	}

	/// <summary>
	/// Ends editing and unpauses, which also ends the first-launch pause. Clearing
	/// startButtonConfig makes later edits use the first scrollbar.
	/// </summary>
	public void CloseButtonSizePanel() {
		buttonSizePanel.SetActive (false);
		changeingButtonSize = false;
		notHappyWithButtonSizePanel.SetActive (false);
		startButtonConfig = false;
		PixelData.paused = false;
	}

	public void CloseFirstTimeInCircusPanel() {
		firstTimeInCircusPanel.SetActive (false);
	}

	public void ExitCircus() {
		Application.LoadLevel ("Town");
	}

	/// <summary>
	/// Each tier keeps its own saved date, so each can be started once per calendar day. The
	/// default "null" never equals today's date string, so the first play is allowed. Gold builds
	/// 12 levels with spike speed 1, silver 6 at 0.75, and bronze 3 at 0.5.
	/// </summary>
	public void StartGoldChallenge() {
		if(PlayerPrefs.GetString("LastDateGoldPlayed", "null") != System.DateTime.Today.Date.ToString()) {
			levelGenerator.GenerateLevels (12);
			spikeWall.spikeMoveSpeed = 1;
			circusPanel.SetActive (false);

			PlayerPrefs.SetString ("LastDateGoldPlayed", System.DateTime.Today.Date.ToString());
			Debug.Log ("Last Date Gold Played: " + PlayerPrefs.GetString ("LastDateGoldPlayed", "null"));

			// Names the tier being played for CircusLevelController.
			CircusLevelController.currentChallenge = "gold";
		}
		else {
			Debug.Log ("Last Date Gold Played: " + PlayerPrefs.GetString ("LastDateGoldPlayed", "null"));
			sorryChallengePanel.SetActive (true);
		}
	}

	public void StartSilverChallenge() {
		if(PlayerPrefs.GetString("LastDateSilverPlayed", "null") != System.DateTime.Today.Date.ToString()) {
			levelGenerator.GenerateLevels (6);
			spikeWall.spikeMoveSpeed = 0.75f;
			circusPanel.SetActive (false);

			PlayerPrefs.SetString ("LastDateSilverPlayed", System.DateTime.Today.Date.ToString());
			CircusLevelController.currentChallenge = "silver";
		}
		else {
			sorryChallengePanel.SetActive (true);
		}
	}

	public void StartBronzeChallenge() {
		if(PlayerPrefs.GetString("LastDateBronzePlayed", "null") != System.DateTime.Today.Date.ToString()) {
			levelGenerator.GenerateLevels (3);
			spikeWall.spikeMoveSpeed = 0.5f;
			circusPanel.SetActive (false);

			PlayerPrefs.SetString ("LastDateBronzePlayed", System.DateTime.Today.Date.ToString());
			CircusLevelController.currentChallenge = "bronze";
		}
		else {
			sorryChallengePanel.SetActive (true);
		}
	}

	/// <summary>
	/// Practice has no daily limit and sets the current challenge back to "null", so it pays no
	/// reward; it makes 10 levels at spike speed 0.25.
	/// </summary>
	public void StartPracticeChallenge() {
		levelGenerator.GenerateLevels (10);
		spikeWall.spikeMoveSpeed = 0.25f;
		circusPanel.SetActive (false);
		CircusLevelController.currentChallenge = "null";
	}

	public void CloseSorryDailyPanel() {
		sorryChallengePanel.SetActive (false);
	}

	public void CloseFailedPanel() {

		// Uses CircusLevelController's static panel reference.
		CircusLevelController.circusFailedPanel.SetActive (false);
	}

	public void CloseSuccessPanel() {
		CircusLevelController.circusSuccessPanel.SetActive (false);
		// Reloading the current scene resets the circus after a success.
		Application.LoadLevel (Application.loadedLevel);
	}

	public void Jump() {
		WizardController.instance.Jump ();
	}

	public void Shoot() {
		WizardController.instance.Shoot ();
	}
}
