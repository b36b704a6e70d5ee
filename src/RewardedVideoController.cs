using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using ChartboostSDK;
using SmartLocalization;
using UnityEngine.UI;
using UnityEngine.Advertisements;

/// <summary>
/// This is the rewarded video controller for the game. It can reward the player for watching a video.
/// </summary>
public class RewardedVideoController : MonoBehaviour {

	//Game objects
	public GameObject rewardedVideoPanel;
	public GameObject freeCoinsAvalible;
	public GameObject thankYouPanel;

	void Start() {
		StartCoroutine ("CheckForVideos");

	}

	/// <summary>
	/// Waits 2 seconds before checking the rewarded zone, so the free coins button shows only if an
	/// ad is ready by then.
	/// </summary>
	private IEnumerator CheckForVideos() {
		yield return new WaitForSeconds (2);

		if (Advertisement.isReady ("rewardedVideoZone")) {
			freeCoinsAvalible.SetActive (true);
		}
	}

	public void OpenRewardedVideoPanel() {
		rewardedVideoPanel.SetActive (true);
	}

	public void CloseRewardedVideoPanel() {
		rewardedVideoPanel.SetActive (false);
	}


	/// <summary>
	/// The game is paused while the ad plays, and coins are given only for a Finished result;
	/// skipped or failed ads pay nothing.
	/// </summary>
	public void WatchVideo() {
		Advertisement.Show ("rewardedVideoZone", new ShowOptions {
			pause = true,
			resultCallback = result => {
				if (result == ShowResult.Finished) {
					RewardPlayer();
				}
			}
		});
	}

	/// <summary>
	/// This method is called when the user sucessfully watches a video.
	/// </summary>
	public void RewardPlayer() {
		thankYouPanel.SetActive (true);
		// Each finished video adds 300 coins and saves at once.
		PixelData.coins = PixelData.coins + 300;
		PixelData.Save ();
		StartCoroutine ("CloseThankYou");
	}

	private IEnumerator CloseThankYou() {
		yield return new WaitForSeconds (2);
		thankYouPanel.SetActive (false);
		rewardedVideoPanel.SetActive (false);
	}


}
