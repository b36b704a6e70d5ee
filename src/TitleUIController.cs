/*
 * Runs the title screen: labels the button START or CONTINUE by session state and prepares ads.
 * The game button starts a new game in the first level for new players, or in the town.
 */
using ChartboostSDK;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class TitleUIController : MonoBehaviour {

	public Text buttonText;

	void Start () {
		if (!PixelData.sessionStarted) {
			buttonText.text = "START";
		} else {
			buttonText.text = "CONTINUE";
		}

		Chartboost.cacheMoreApps (CBLocation.Default);
		Advertisement.Initialize ("YOUR_UNITY_ADS_GAME_ID", false);
	}
	
	public void GameButton() {
		PixelData.sessionStarted = true;
		PixelData.NewGame ();
		if (!PixelData.hasPlayed) {
			Application.LoadLevel ("W01L01");
		}

		else {
			Application.LoadLevel ("Town");
		}

	}

	public void CreditsButton() {
		Application.LoadLevel ("Credits");
	}
}
