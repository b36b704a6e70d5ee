/*
 * Any collision from an object tagged Player makes the shared wizard controller instance call
 * Jump.
 */
using UnityEngine;

[AddComponentMenu("Pixel Wizard/World/Bouncing Platform")]
[RequireComponent(typeof(Collider2D))]
public class BouncingPlatform : WizardBehaviour {

	void OnCollisionEnter2D (Collision2D coll) {
		if(coll.gameObject.CompareTag("Player")) {
			WizardController.instance.Jump();
		}
	}
}
