/*
 * Stays in place and, once the target comes within huntingRange, latches takenDamage and fires a
 * projectile every fireRate seconds toward the side it faces. It turns to face the target on every
 * step that a target exists.
 */
using UnityEngine;

[AddComponentMenu("Pixel Wizard/Enemies/Eyeball Controller")]

public class EyeballController : EnemyController
{
	public LayerMask groundLayers;

	public float huntingRange;
	public float fireRate;
	public GameObject projectile;

	private float m_horizontal = 1f;
	private bool m_facingRight = true;
	Transform m_player;
	private float m_nextUsage;

	void FixedUpdate()
	{
		m_player = FindTarget();

		if(m_player)
		{
			if(Vector3.Distance(transform.position, m_player.position) < huntingRange)
			{
				takenDamage = true;
			}
		
			// With fireRate 1.5, a shot at Time.time 4 holds the next one until after 5.5.
			if(takenDamage && Time.time > m_nextUsage)
			{
				m_nextUsage = Time.time + fireRate;

				int dir = m_facingRight ? 1 : -1;

				// Spawns half a unit to the facing side and negates the projectile's speed when
				// facing left, so shots travel the way the eyeball looks.
				GameObject tmpProjectile = Instantiate(projectile, transform.position + (Vector3.right*dir) / 2, Quaternion.identity) as GameObject;

				tmpProjectile.GetComponent<EnemyProjectile>().speed *= dir;
			}
			if(m_player.position.x < transform.position.x && m_facingRight)
			{
				Flip();

				m_facingRight = false;
			}
			
			if(m_player.position.x > transform.position.x && !m_facingRight)
			{
				Flip();

				m_facingRight = true;
			}
		}
	}

	void OnDrawGizmos()
	{
		Gizmos.color = Color.red;
		// m_horizontal stays 1 in this class, so both gizmo points are drawn to the right.
		Gizmos.DrawWireSphere(new Vector2(
			transform.position.x + GetComponent<Renderer>().bounds.extents.x*m_horizontal,
			transform.position.y), 0.1f);
		
		Gizmos.color = Color.blue;
		Gizmos.DrawWireSphere(new Vector2(
			transform.position.x + GetComponent<Renderer>().bounds.size.x*m_horizontal,
			transform.position.y - 1), 0.1f);
	}
}
