/*
 * Controls an enemy that patrols, turning at walls and ledges, until the player comes within
 * huntingRange, which sets takenDamage. While hunting it moves at attackSpeed, may turn toward the
 * player, and jumps with jumpForce when grounded and a wall or drop lies one unit ahead. Losing
 * the player ends the hunt, but maxSpeed keeps the attack value.
 */
using UnityEngine;

[AddComponentMenu("Pixel Wizard/Enemies/Wolf Controller")]
public class WolfController : EnemyController {

	public LayerMask groundLayers;
	bool m_grounded;
	float m_horizontal = 1;
	public float jumpForce;
	public float attackSpeed;
	Transform m_player;
	bool m_facingRight = true;

	public float huntingRange;

	void FixedUpdate () {
		m_player = FindTarget();
		if(m_player){
			if(Vector3.Distance(transform.position, m_player.position) < huntingRange)
			{
				takenDamage = true;
			}
		}

		// Grounded means there is a ground collider within 0.2 of the bottom of the renderer
		// bounds.
		m_grounded = Physics2D.OverlapCircle(new Vector2(transform.position.x, transform.position.y - GetComponent<Renderer>().bounds.extents.y), 0.2f, groundLayers);

		Move(m_horizontal, maxSpeed);

		if(!takenDamage){
			// While patrolling, a wall one unit ahead, or no floor 0.2 ahead and 1 below, reverses
			// the direction.
			if(Physics2D.OverlapPoint(new Vector2(transform.position.x + m_horizontal, transform.position.y), groundLayers) || !Physics2D.OverlapPoint(new Vector2(transform.position.x + 0.2f * m_horizontal, transform.position.y - 1), groundLayers)) {
				m_horizontal *= -1;
			}
		}
		

		if(m_horizontal > 0 && !m_facingRight) {
			m_facingRight = !m_facingRight;
			Flip();
		}
		else if(m_horizontal < 0 && m_facingRight) {
			m_facingRight = !m_facingRight;
			Flip();
		}

		if(takenDamage){
			maxSpeed = attackSpeed;

			if(m_player){
				Attack (m_player, transform, m_facingRight);
			}
			else{ 
				takenDamage = false;
			}

			if(Physics2D.OverlapPoint(new Vector2(transform.position.x + m_horizontal, transform.position.y), groundLayers) || !Physics2D.OverlapPoint(new Vector2(transform.position.x + m_horizontal, transform.position.y - 1), groundLayers)) {
				if(m_grounded) {
					m_grounded = false;
					rigidbody2D.AddForce(new Vector2(0, jumpForce));
				}
			}
		}
	}

	void Attack (Transform player, Transform enemy, bool  facingRight)
	{
		// Random.Range(0, 10) gives an int from 0 to 9, so only a 9 turns the wolf toward a player
		// who is behind it: a one in ten chance each physics step.
		float randomNumber = Random.Range(0, 10);
		if(m_player.position.x < enemy.position.x && facingRight && randomNumber >= 9)
		{
			m_horizontal *= -1;
		}
		if(m_player.position.x > enemy.position.x && !facingRight && randomNumber >= 9)
		{
			m_horizontal *= -1;
		}
	}

	void OnDrawGizmos () {
		Gizmos.color = Color.red;
				Gizmos.DrawWireSphere((new Vector2(transform.position.x + GetComponent<Renderer>().bounds.extents.x * m_horizontal, transform.position.y)), 0.1f);
				Gizmos.color = Color.blue;
				Gizmos.DrawWireSphere((new Vector2(transform.position.x + GetComponent<Renderer>().bounds.size.x * m_horizontal, transform.position.y - 1)), 0.1f);
	}
}
