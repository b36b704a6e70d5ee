/*
 * Runs a level door. When the player enters its trigger it becomes
 * WizardController.instance.m_closestDoor, and the wizard's OpenDoor then calls Open. Awake locks
 * the door if its level is not unlocked in PlayerPrefs, then shows or hides the DoorLock child to
 * match. Open does nothing while the door is locked. Otherwise it saves, unlocks the next scene
 * and reports the event if the door is a level exit, and loads the scene numbered levelID.
 */
using UnityEngine;

using System.Collections.Generic;

[RequireComponent(typeof(Collider2D))]
public class Door : WizardBehaviour {

	public bool locked;
	public bool levelExit;
	public int levelID;

	private Transform m_doorLock;

	public void Awake() {
		// This can only set locked, so a door locked in the inspector stays locked even after its
		// level is unlocked.
		if(PlayerPrefs.GetInt("UnlockedLevel_" + levelID, 0) == 0) {
			locked = true;
		}
		m_doorLock = transform.FindChild("DoorLock");
		if(!m_doorLock)
			return;
		if(locked) {
			m_doorLock.gameObject.SetActive(true);
		}
		else {
			m_doorLock.gameObject.SetActive(false);
		}
		
	}


	public void SetLock (bool isLocked) {
		locked = isLocked;
	}

	public void RemoveLockSprite() {
		if(m_doorLock)
			m_doorLock.gameObject.SetActive(false);
	}

	void OnTriggerEnter2D(Collider2D coll) {
		if(coll.gameObject.CompareTag("Player"))
			WizardController.instance.m_closestDoor = this;
	}


	void OnTriggerExit2D(Collider2D coll) {
		if(coll.gameObject.CompareTag("Player"))
			WizardController.instance.m_closestDoor = null;
	}

	public void Open () {
		if(!locked) {
			PixelData.Save();

			if(levelExit) {
			PixelData.UnlockLevel(Application.loadedLevel + 1);

			// SPIL
				Dictionary<string, string> eventData = new Dictionary<string, string>();
				eventData.Add("levelname", Application.loadedLevelName);
				eventData.Add("wizardused", PixelData.selectedWizard.ToString());
				eventData.Add("coins", PixelData.coins.ToString());
				
				Spil.trackEvent("levelcomplete", eventData);
			}

			// Save the Town Position
			if(Application.loadedLevelName.Contains("LevelSelect") || Application.loadedLevelName.Contains("Town"))
				PlayerPrefsPro.SetVector3(
				Application.loadedLevelName,
				WizardController.instance.transform.position);
			Application.LoadLevel(levelID);
		}
	}

}
