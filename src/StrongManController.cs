/*
 * Drives a patrolling enemy that charges and then leaps at the player. Coming within attackRange
 * starts a charge, and being within jumpRange during a charge runs the Jump coroutine. The
 * coroutine winds up, launches with an impulse, steers toward the player while airborne, then ends
 * the attack. Ground probes reverse the patrol direction at walls and ledges except mid-jump, and
 * the facing follows the sign of the movement.
 */
using UnityEngine;
using System.Collections;

public class StrongManController : EnemyController {

	public LayerMask groundLayers;
	float m_horizontal = -1;
	public float attackRange;
	public float jumpRange;
	bool m_facingRight;
	public bool attacking;
	public float jumpHight;
	public float jumpWidth;
	public float guideAmmount;
	Transform m_player;

	bool moveStrongMan;
	bool inJump;
	Animator anim;
	bool guide;

	// Use this for initialization
	void Start () {
		anim = GetComponent<Animator> ();
	}

	void FixedUpdate () {

		m_player = FindTarget();
		if(m_player){
			if(Vector3.Distance(transform.position, m_player.position) < attackRange && !attacking)
			{
				MoveTowards();
				rigidbody2D.gravityScale = 1; // Disable this if you don't want your characters to fall on a cliff.
			}

			if(Vector3.Distance(transform.position, m_player.position) < jumpRange && attacking && !inJump)
			{
				// StartCoroutine runs Jump up to its first yield at once, so inJump is already set
				// and later steps in range do not start it again.
				StartCoroutine("Jump");
			}
		}

		if(moveStrongMan)
			Move(m_horizontal, maxSpeed);

		// A wall probe 0.4 ahead at body height, or a missing floor under a probe 0.2 ahead and
		// 1.3 below, turns it around; OnDrawGizmos draws these two points.
		if(Physics2D.OverlapPoint(new Vector2(transform.position.x + 0.4f * m_horizontal, transform.position.y), groundLayers) || !Physics2D.OverlapPoint(new Vector2(transform.position.x + 0.2f * m_horizontal, transform.position.y - 1.3f), groundLayers)) {
			if(!inJump)
				m_horizontal *= -1;
		}

		if(m_horizontal > 0 && !m_facingRight) {
			m_facingRight = !m_facingRight;
			Flip();
		}
		else if(m_horizontal < 0 && m_facingRight) {
			m_facingRight = !m_facingRight;
			Flip();
		}

		// During the guided flight window, a constant sideways force of guideAmmount pushes toward
		// the player's side.
		if(guide && m_player){
			if(m_player.position.x < transform.position.x){
				rigidbody2D.AddForce(new Vector2(-guideAmmount, 0));
			}
			if(m_player.position.x > transform.position.x){
				rigidbody2D.AddForce(new Vector2(guideAmmount, 0));
			}
		}

		// Reverses whenever the player is behind, even outside attack range, so it keeps facing
		// the player, while there is one.
		if(m_facingRight && m_player)
		{
			if(m_player.position.x < transform.position.x)
			{
				m_horizontal *= -1;
			}
		}
		
		if(!m_facingRight && m_player)
		{
			if(m_player.position.x > transform.position.x)
			{
				m_horizontal *= -1;
			}
		}
	}
	
	void MoveTowards () {
		attacking = true;
		moveStrongMan = true;
		anim.SetTrigger("StartAttack");
	}

	/// <summary>
	/// The waits total four seconds: one of wind-up, two of guided flight, and one of recovery
	/// before another attack can start.
	/// </summary>
	IEnumerator Jump () {
		inJump= true;
		moveStrongMan = false; 
		anim.SetTrigger("PreJump");

		yield return new WaitForSeconds(1);

		rigidbody2D.AddForce(new Vector2(jumpWidth * m_horizontal, jumpHight), ForceMode2D.Impulse);
		anim.SetTrigger("Jump");
		guide = true;

		yield return new WaitForSeconds(2);
		anim.SetTrigger("Idle");
		guide = false;

		yield return new WaitForSeconds(1);
		attacking = false;
		inJump = false;
	}

	void OnDrawGizmos () {
		Gizmos.color = Color.red;
		Gizmos.DrawWireSphere((new Vector2(transform.position.x + 0.4f * m_horizontal, transform.position.y)), 0.1f);

		Gizmos.color = Color.blue;
		Gizmos.DrawWireSphere((new Vector2(transform.position.x + 0.2f * m_horizontal, transform.position.y - 1.3f)), 0.1f);

		Gizmos.color = Color.cyan;
		Gizmos.DrawWireSphere (transform.position, attackRange);

		Gizmos.color = Color.green;
		Gizmos.DrawWireSphere (transform.position, jumpRange);
	}
}
