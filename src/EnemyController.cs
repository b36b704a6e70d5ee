/*
 * Base component for enemies, giving subclasses movement, flipping, jumping and damage on the
 * Rigidbody2D. ApplyDamage lowers health, flags the hit, and plays the shared hurt sound and
 * optional particles. At zero or less health it unlocks a boss's door, scatters coins and destroys
 * the enemy. Touching the player in this trigger damages the player while the contact lasts.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D), typeof(Animator))]
public class EnemyController : WizardBehaviour {

	// Variables
	public int health;
	public float maxSpeed;
	public bool particlesOnHit;
	public GameObject particlesOnHitPrefab;
	public bool particlesOnDeath;
	public bool boss;
	public Door door;
	public GameObject particlesPrefab;
	public GameObject coinPrefab;
	public GameObject hurtSound;
	public int coinsToDrop;
	public bool takenDamage;
	public bool justHit;


	private float m_coinForce = 5; //How hard the coin will come out and in which direction.

	void Awake () {
		// Finds the shared hurt sound object by name; ApplyDamage plays its AudioSource.
		hurtSound = GameObject.Find("EnemyHurt");
	}

	public void Jump (float force) {
		// Stop jump if Wizardo is paused.
		if(PixelData.paused)
			return;
		// Vertical velocity is zeroed first, so the jump height does not depend on a current fall
		// or rise.
		rigidbody2D.velocity = new Vector2(rigidbody2D.velocity.x, 0);
		rigidbody2D.AddForce(new Vector2(0, force));
	}

	public void Flip () {
		Vector3 localScale = transform.localScale;
		localScale.x *= -1;
		transform.localScale = localScale;
	}

	public void Move (float horizontal, float speed) {
		// Stop movement if Wizardo is paused.
		if(PixelData.paused)
			return;
		rigidbody2D.velocity = new Vector2(horizontal * speed, rigidbody2D.velocity.y);
	}

	public void Move (Vector2 direction, float speed) {
		// Stop movement if Wizardo is paused.
		if(PixelData.paused)
			return;
		rigidbody2D.velocity = new Vector2(direction.x * speed, direction.y * speed);
	}

	public void Move (Vector2 direction, Vector2 speed) {
		// Stop movement if Wizardo is paused.
		if(PixelData.paused){
				// Unlike the other overloads, a pause here zeroes the direction, which stops the
				// body instead of leaving its velocity as it was.
				direction = Vector2.zero;
		}
		rigidbody2D.velocity = new Vector2(direction.x * speed.x, direction.y * speed.y);
	}

	public void ApplyDamage (int damage) {
		// Stop damage if Wizardo is paused.
		if(PixelData.paused)
			return;

		health -= damage;
		// Subclasses such as the wolf and the vampire use takenDamage as their hunting flag.
		takenDamage = true;
		justHit = true;

		if(!PixelData.muteAudio)
			hurtSound.GetComponent<AudioSource>().Play();
		if(particlesOnHit){
			InstanceParticles(particlesOnHitPrefab);
		}

		if(health <= 0) {
			if(boss) {
				door.locked = false;
				door.RemoveLockSprite();
			}
			if(particlesOnDeath){
				InstanceParticles(particlesPrefab);
			}
			for(int i= 0; i < coinsToDrop; i++) {
				GameObject tempCoin = Instantiate(coinPrefab, transform.position + Vector3.up, Quaternion.identity) as GameObject; //Create Coin
				// Each coin gets a random velocity whose two components each fall between -5 and
				// 5, taken from m_coinForce.
				tempCoin.GetComponent<Rigidbody2D>().velocity = new Vector2(Random.Range(-m_coinForce, m_coinForce), Random.Range(-m_coinForce, m_coinForce));
			}
			Destroy(gameObject);
		}
	}

	public void InstanceParticles (GameObject particlePrefab) {
		GameObject temp = Instantiate(particlePrefab, transform.position, Quaternion.identity) as GameObject; // instantiate particles
		// The copy is destroyed after its system's duration, so the prefab needs a ParticleSystem
		// on its root.
		Destroy(temp, temp.GetComponent<ParticleSystem>().duration);
	}

	void OnTriggerStay2D (Collider2D coll) {
		if(coll.gameObject.CompareTag("Player")) {
			coll.gameObject.GetComponent<WizardLife>().ApplyDamage();
		}
		
	}

	public Transform FindTarget () {
		
		return WizardController.instance.transform;
	}

	public static bool operator !(EnemyController a) {
		if (a == null)
			return false;
		return true;
	}
}
