/*
 * Drives a patrolling enemy that pounces when the player comes near. Within attackRange, and with
 * no ground directly ahead at body height, the Attack coroutine stares for a second, throws the
 * body forward with an impulse, and clears attacking one second later. While it attacks, turning
 * and flipping are held off, and walking is too while a player exists.
 */
using UnityEngine;
using System.Collections;

public class TigerController : EnemyController {

	public LayerMask groundLayers;
	float m_horizontal = 1;
	public float attackRange;
	public bool attacking;

	Transform m_player;
	bool m_facingRight = true;

	Animator anim;

	// Use this for initialization
	void Start () {
		anim = GetComponent<Animator>();
	}
	
	void FixedUpdate () {
		m_player = FindTarget();
		if(m_player){
			if(Vector3.Distance(transform.position, m_player.position) < attackRange && !attacking)
			{
				if(!Physics2D.OverlapPoint(new Vector2(transform.position.x + 0.6f * m_horizontal, transform.position.y), groundLayers))
				{
					StartCoroutine("Attack");
				}
			}

			if(!attacking){
				Move(m_horizontal, maxSpeed);
			}
		}
		else {
			Move(m_horizontal, maxSpeed);
		}


		// The Attack animator bool is true whenever no ground lies 0.6 below the centre, so it
		// shows while the tiger is airborne.
		anim.SetBool("Attack", !Physics2D.OverlapPoint(new Vector2(transform.position.x, transform.position.y - 0.6f), groundLayers));

		// Turns around at a wall 0.6 ahead, or when no floor lies 0.6 ahead and 1 below; these are
		// the two points the gizmos draw.
		if(Physics2D.OverlapPoint(new Vector2(transform.position.x + 0.6f * m_horizontal, transform.position.y), groundLayers) || !Physics2D.OverlapPoint(new Vector2(transform.position.x + 0.6f * m_horizontal, transform.position.y - 1f), groundLayers)) {
			if(!attacking)
				m_horizontal *= -1;
		}

		if(m_horizontal > 0 && !m_facingRight && !attacking) {
			m_facingRight = !m_facingRight;
			Flip();
		}
		else if(m_horizontal < 0 && m_facingRight && !attacking) {
			m_facingRight = !m_facingRight;
			Flip();
		}
	}

	void OnDrawGizmos () {
		Gizmos.color = Color.red;
		Gizmos.DrawWireSphere((new Vector2(transform.position.x + 0.6f * m_horizontal, transform.position.y)), 0.1f);
		Gizmos.color = Color.blue;
		Gizmos.DrawWireSphere((new Vector2(transform.position.x + 0.6f * m_horizontal, transform.position.y - 1)), 0.1f);
	}

	IEnumerator Attack () {
		attacking = true; 

		anim.SetTrigger("Stare");
		yield return new WaitForSeconds(1);

		rigidbody2D.AddForce(new Vector2(15 * m_horizontal, 4), ForceMode2D.Impulse);

		yield return new WaitForSeconds(1);
		attacking = false;

		yield return new WaitForSeconds(1);
	}
}
