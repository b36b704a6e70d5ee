/*
 * Patrols back and forth and turns only at walls, with no ledge probe. Each time justHit is set,
 * maxSpeed rises by speedIncrement and the flag is cleared.
 */
using UnityEngine;

[AddComponentMenu("Pixel Wizard/Enemies/Frank Controller")]

public class FrankController : EnemyController
{
	public LayerMask groundLayers;
	public float speedIncrement;
	
	private float m_horizontal = 1f;
	private bool m_facingRight = true;
	
	
	void FixedUpdate()
	{
		if(justHit)
		{
			// With maxSpeed 2 and speedIncrement 0.5, three hits raise it to 3.5; nothing here
			// lowers it again.
			maxSpeed += speedIncrement;

			justHit = false;
		}

		Move(m_horizontal, maxSpeed);
		
		// flip direction if there's a wall ahead
		if (Physics2D.OverlapPoint(new Vector2(
			transform.position.x + (m_horizontal),
			transform.position.y), groundLayers))
		{
			// Reverses when the point one unit ahead at body height overlaps groundLayers.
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
			transform.position.x + GetComponent<Renderer>().bounds.extents.x*m_horizontal,
			transform.position.y), 0.1f);
		
		Gizmos.color = Color.blue;
		Gizmos.DrawWireSphere(new Vector2(
			transform.position.x + GetComponent<Renderer>().bounds.size.x*m_horizontal,
			transform.position.y - 1), 0.1f);
	}
}
