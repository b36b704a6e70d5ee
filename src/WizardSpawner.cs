/*
 * In Awake, spawns the selected wizard prefab at a child object named Checkpoint, which is created
 * on demand at the spawner's position. If PlayerPrefsPro holds a non-zero position under the
 * current scene name, the wizard is placed there instead. PixelData.selectedWizard must index
 * wizardPrefabs. Start resets Time.timeScale to 1.
 */
using UnityEngine;
using System.Collections.Generic;

public class WizardSpawner : WizardBehaviour {
	public static WizardSpawner instance;
	[Range(0, 7)]
	public int selectedWizard;
	public List<GameObject> wizardPrefabs = new List<GameObject>();

	private GameObject m_spawnedWizard;
	private GameObject m_checkPointRef;

	void Awake () {
		instance = this;
		selectedWizard = PixelData.selectedWizard;
		m_spawnedWizard = Instantiate(wizardPrefabs[selectedWizard], m_checkPoint.transform.position, Quaternion.identity) as GameObject;
		// Strips the clone suffix, so the spawned object keeps the prefab's name.
		m_spawnedWizard.name = m_spawnedWizard.name.Replace("(Clone)", string.Empty);
		if(PlayerPrefsPro.GetVector3(Application.loadedLevelName) != Vector3.zero){
			m_spawnedWizard.transform.position = PlayerPrefsPro.GetVector3(Application.loadedLevelName);
		}
	}
	
	void Start () {
		Time.timeScale = 1;
	}

	GameObject m_checkPoint {
		get {
			if(m_checkPointRef == null) {
				m_checkPointRef = new GameObject("Checkpoint");
				m_checkPointRef.transform.parent = transform;
				m_checkPointRef.transform.localPosition = Vector3.zero;
			}
			return m_checkPointRef;
		}
	}
}
