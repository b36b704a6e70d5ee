/*
 * While the player is inside this trigger the camera targets pointOfInterest, and leaving restores
 * the camera's default target. Awake forces the collider to be a trigger.
 */
using UnityEngine;

[RequireComponent(typeof(Collider2D))]
public class PointOfInterest : MonoBehaviour {
	public Transform pointOfInterest;

	void Awake() {
		GetComponent<Collider2D>().isTrigger = true;	
	}

	void OnTriggerEnter2D(Collider2D coll) {
		
		if(coll.gameObject.CompareTag("Player"))
			CameraController.Instance.SetTarget(pointOfInterest);
	}
	
	void OnTriggerExit2D(Collider2D coll) {
		if(coll.gameObject.CompareTag("Player"))
			CameraController.Instance.ResetTarget();
	}


}
