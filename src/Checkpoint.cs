/*
 * When the player enters this trigger, plays the Activated animator trigger and the child particle
 * effect, and moves the scene object named Checkpoint to this position; when the player leaves,
 * the particles stop.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider2D), typeof(Animator))]
[AddComponentMenu("Pixel Wizard/World/Checkpoint")]
public class Checkpoint : WizardBehaviour {

	private Animator m_animatorController;
	private int m_animatorTriggerHash;
	private ParticleSystem m_particleEffect;
	void Start () {
		m_particleEffect = GetComponentInChildren<ParticleSystem>();
		m_animatorController = GetComponent<Animator>();
		// The trigger name is hashed once here, so no activation has to hash the string again.
		m_animatorTriggerHash = Animator.StringToHash("Activated");
	}
	
	
	void OnTriggerEnter2D (Collider2D other) {
		if(other.gameObject.CompareTag("Player")) {
			m_animatorController.SetTrigger(m_animatorTriggerHash);

			// Move LevelStartpoint
			GameObject.Find("Checkpoint").transform.position = transform.position;

			m_particleEffect.Play();
		}
	}
	
	void OnTriggerExit2D (Collider2D other) {
		if(other.gameObject.CompareTag("Player")) {
			m_particleEffect.Stop();
		}
		
	}
}
