/*
 * Patrols back and forth, reversing when a point one unit ahead at body height hits groundLayers
 * (a wall) or the point one unit ahead and one unit down finds none (a ledge). Sprite facing is
 * then brought in line with the new movement sign.
 */
using UnityEngine;

[AddComponentMenu("Pixel Wizard/Enemies/BigZombie Controller")]

public class BigZombieController : EnemyController
{
	public LayerMask groundLayers;
	private float m_horizontal = 1f;
	private bool m_facingRight = true;
	
	
	void FixedUpdate()
	{
		Move(m_horizontal, maxSpeed);
		
		// flip direction if there's a gap/wall ahead
		if (Physics2D.OverlapPoint(new Vector2(
			transform.position.x + (m_horizontal),
			transform.position.y), groundLayers) ||
		    !Physics2D.OverlapPoint(new Vector2(
			transform.position.x + (m_horizontal),
			transform.position.y - 1), groundLayers))
		{
			// At x=3 moving right, the probes are (4, y) and (4, y-1); either test reverses
			// m_horizontal between 1 and -1.
			m_horizontal *= -1f;
		}
		
		if (m_horizontal > 0f && !m_facingRight)
		{
			m_facingRight = !m_facingRight;
			Flip();
		}
		else if (m_horizontal < 0f && m_facingRight)
		{
			m_facingRight = !m_facingRight;
			Flip();
		}
	}
	
	void OnDrawGizmos()
	{
		Gizmos.color = Color.red;
		// Gizmo points are placed using the renderer's half-width and full width in the movement
		// direction.
		Gizmos.DrawWireSphere(new Vector2(
			transform.position.x + GetComponent<Renderer>().bounds.extents.x*m_horizontal,
			transform.position.y), 0.1f);
		
		Gizmos.color = Color.blue;
		Gizmos.DrawWireSphere(new Vector2(
			transform.position.x + GetComponent<Renderer>().bounds.size.x*m_horizontal,
			transform.position.y - 1), 0.1f);
	}
}
