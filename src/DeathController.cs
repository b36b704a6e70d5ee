/*
 * Runs a boss enemy on each physics step. It turns its sprite to match its walking direction, and
 * sometimes reverses that direction when the wizard is behind it. It walks toward the wizard until
 * within ATTACK_DISTANCE, then starts attack bursts that alternate between two shot patterns.
 * Update sets dead on zero health, and from then on FixedUpdate returns before moving or
 * attacking.
 */
using UnityEngine;
using System.Collections.Generic;

public class DeathController : EnemyController {

	private const float ATTACK_INTERVAL = 0.8f;
	private const float ATTACK_DISTANCE = 10.0f;
	private const float SHOOT_INTERVAL = 0.1f;
	public GameObject projectile;
	public List<Transform> projectileInstancePoints = new List<Transform>();

	private float timer;
	private float shootTimer;
	private bool attacking;

	private int animDeathHash;
	private int animSpeedHash;
	private int animAttack1Hash;
	private int animAttack2Hash;

	private bool dead;
	private int lastAttack;
	private bool m_facingRight = false;
	private float m_horizontal = -1;

	void Start() {

		animDeathHash = Animator.StringToHash("Death");
		animSpeedHash = Animator.StringToHash("Speed");
		animAttack1Hash = Animator.StringToHash("Attack1");
		animAttack2Hash = Animator.StringToHash("Attack2");
	}

	void FixedUpdate() {

		if (m_horizontal > 0 && !m_facingRight) {
			m_facingRight = !m_facingRight;
			Flip ();
		} else if (m_horizontal < 0 && m_facingRight) {
			m_facingRight = !m_facingRight;
			Flip ();
		}

		// With int arguments Random.Range returns 0 to 9, so the check below passes once in ten
		// steps on average, and the turn toward the wizard comes after a short random delay.
		float random = Random.Range (0, 10);

		// Facing right with the wizard to the left, or facing left with it to the right, means the
		// wizard is behind.
		if (WizardController.instance.transform.position.x < this.transform.position.x && m_facingRight ||
			WizardController.instance.transform.position.x > this.transform.position.x && !m_facingRight) {
			if (random >= 9) {
				m_horizontal *= -1;
			}
		}

		// The facing and turning steps above still run after death; only walking and attacks stop
		// here.
		if (dead ) {
			return;
		}
		timer += Time.deltaTime;

		// During a burst the attack repeats each time shootTimer passes 0.1 seconds, until the
		// burst ends at 0.8 seconds. Repeats pass lastAttack after it was flipped at the burst's
		// start, so they use the other pattern from the opening shot.
		if (attacking) {
			shootTimer += Time.deltaTime;
			if (shootTimer > SHOOT_INTERVAL) {
				Attack(lastAttack);
				shootTimer = 0;
			}
		}

		// Beyond 10 units the boss walks, and this branch wins even mid-burst, so attacking stays
		// true and repeat shots go on while it walks. The Speed parameter gets the absolute
		// horizontal distance, not a velocity.
		if (Vector2.Distance(WizardController.instance.transform.position, transform.position) > ATTACK_DISTANCE) {
			//Move To Wizard
			Move (WizardController.instance.transform.position - transform.position, maxSpeed);
			animator.SetFloat(animSpeedHash, Mathf.Abs((WizardController.instance.transform.position - transform.position).x));
		} else if (timer > ATTACK_INTERVAL && !attacking) {
			//attack wizard
			Attack(lastAttack);
			// Flipping between 0 and 1 makes back-to-back bursts alternate the single and double
			// shot.
			lastAttack = lastAttack == 0 ? 1 : 0;
			timer = 0;

			attacking = true;

		} else if (timer > ATTACK_INTERVAL) {
			// The repeat fire ends once ATTACK_INTERVAL has passed since the attack began.
			attacking = false;

		}
	}
	
	// On reaching zero health, plays the death trigger once and saves that the final boss was
	// beaten; Update follows the hit's physics callback before its Destroy takes effect.
	void Update() {
		if (health <= 0 && !dead) {
			dead = true;
			animator.SetTrigger(animDeathHash);
			PlayerPrefs.SetInt ("BeatFinalBoss", 1);
		}
	}

	/// <summary>
	/// Index 1 spawns a projectile at each of the first two instance points; any other index spawns
	/// one at the first. Each shot's speed is scaled by the horizontal offset to the wizard,
	/// clamped to -1..1. For example, a wizard 5 units left gives -1, so the shot flies left at
	/// full speed; an offset of 0.5 halves the speed. The trigger is picked from the lastAttack
	/// field.
	/// </summary>
	private void Attack(int attackIndex) {
		animator.SetTrigger(lastAttack == 0 ? animAttack1Hash : animAttack2Hash);

		if (attackIndex == 1) {
			GameObject proj1 = Instantiate (projectile, projectileInstancePoints [0].position, Quaternion.identity) as GameObject;
			GameObject proj2 = Instantiate (projectile, projectileInstancePoints [1].position, Quaternion.identity) as GameObject;

			proj1.GetComponent<EnemyProjectile> ().speed *= Mathf.Clamp((WizardController.instance.transform.position - transform.position).x, -1, 1);
			proj2.GetComponent<EnemyProjectile> ().speed *= Mathf.Clamp((WizardController.instance.transform.position - transform.position).x, -1, 1);
		} else {
			GameObject proj1 = Instantiate (projectile, projectileInstancePoints [0].position, Quaternion.identity) as GameObject;

			proj1.GetComponent<EnemyProjectile> ().speed *= Mathf.Clamp((WizardController.instance.transform.position - transform.position).x, -1, 1);
		}
	}
}
