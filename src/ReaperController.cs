/*
 * Runs a reaper boss from Update and a coroutine. Each frame it refreshes its target, matches the
 * sprite to m_horizontal, and starts Attack when no cycle is running. A cycle lasts about 18
 * seconds: wait 5, jump, wait 3, five bats one second apart, wait 3, then four shots one second
 * apart. m_horizontal reverses whenever the target is behind, so the jump heads toward it. Once
 * health drops to zero or below, Update returns at once, but nothing stops a cycle already
 * running.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ReaperController : EnemyController 
{
	public GameObject projectile;
	public GameObject batsPrefab;
	public float jumpWidth;
	public float jumpHight;
	public LayerMask groundLayers;
	public Transform projectileInstancePoint;
	public Transform batSpawnPoint;

	private bool attacking;
	private bool dead;

	private bool inJump;
	private Transform m_player;
	private float m_horizontal = -1;

	private bool m_facingRight = false;

	void Start()
	{
		new Pool (projectile, 10);
	}

	void Update () 
	{
		if (dead)
		{
			return;
		}

		m_player = FindTarget();

		if (m_horizontal > 0 && !m_facingRight) {
			m_facingRight = !m_facingRight;
			Flip ();
		} else if (m_horizontal < 0 && m_facingRight) {
			m_facingRight = !m_facingRight;
			Flip ();
		}

		if (health <= 0)
		{
			dead = true;
		}
		
		if (!attacking)
		{
			// Attack sets attacking before its first yield, so only one cycle runs at a time.
			StartCoroutine("Attack");
		}
		// Reverses m_horizontal when the target is behind; the sprite flip follows on the next
		// frame's facing check.
		if (m_facingRight==true) {
			if (m_player.position.x < this.transform.position.x) {
				m_horizontal *= -1;
			}
		}
		if (m_facingRight==false) {
			if(m_player.position.x > this.transform.position.x) {
				m_horizontal *= -1;
			}

		}
	}

	private void Fire()
	{
		GameObject proj = Instantiate(projectile, projectileInstancePoint.position, Quaternion.identity) as GameObject;
		// Scaled by the horizontal offset to the wizard clamped to -1..1, so the shot heads toward
		// the wizard, and within one unit it slows.
		proj.GetComponent<EnemyProjectile> ().speed *= Mathf.Clamp((WizardController.instance.transform.position - transform.position).x, -1, 1);
	}


	private void SpawnBat()
	{
		Instantiate(batsPrefab, batSpawnPoint.position, batSpawnPoint.rotation);
	}


	private IEnumerator Attack()
	{
		attacking = true;
		yield return new WaitForSeconds(5);



		// The impulse uses m_horizontal, so the jump goes in the current walking direction.
		rigidbody2D.AddForce(new Vector2(jumpWidth *m_horizontal, jumpHight), ForceMode2D.Impulse);
		yield return new WaitForSeconds(3);
		SpawnBat();
		yield return new WaitForSeconds(1);
		SpawnBat();
		yield return new WaitForSeconds(1);
		SpawnBat();
		yield return new WaitForSeconds(1);
		SpawnBat();
		yield return new WaitForSeconds(1);
		SpawnBat();

		yield return new WaitForSeconds(3);
		Fire();
		yield return new WaitForSeconds(1);
		Fire();
		yield return new WaitForSeconds(1);
		Fire();
		yield return new WaitForSeconds(1);
		Fire();



		attacking = false;
	}
}
