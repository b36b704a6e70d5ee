/*
 * Patrols back and forth, reversing when a point 0.4 ahead at body height hits groundLayers or a
 * point 0.2 ahead and one unit down finds none, then matches sprite facing to the new direction.
 */
using UnityEngine;

[AddComponentMenu("Pixel Wizard/Enemies/Slime Controller")]

public class SlimeController : EnemyController
{
	public LayerMask groundLayers;
	
	private float m_horizontal = 1f;
	private bool m_facingRight = true;
	
	
	void FixedUpdate()
	{
		Move(m_horizontal, maxSpeed);
		
		// flip direction if there's a gap/wall ahead
		if (Physics2D.OverlapPoint(new Vector2(
			transform.position.x + (0.4f*m_horizontal),
			transform.position.y), groundLayers) ||
		    !Physics2D.OverlapPoint(new Vector2(
			transform.position.x + (0.2f*m_horizontal),
			transform.position.y - 1), groundLayers))
		{
			// At x=0 moving right, the probes test (0.4, y) and (0.2, y-1).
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
		Gizmos.DrawWireSphere(new Vector2(
			transform.position.x + (0.4f*m_horizontal),
			transform.position.y), 0.1f);
		
		Gizmos.color = Color.blue;
		Gizmos.DrawWireSphere(new Vector2(
			transform.position.x + (0.2f*m_horizontal),
			transform.position.y - 1), 0.1f);
	}
}
