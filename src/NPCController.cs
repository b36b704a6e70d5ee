/*
 * Walks an NPC back and forth. Each physics step it moves at maxSpeed in the current direction,
 * turns around at walls or ledges, and flips to face the new direction.
 */
using UnityEngine;

[AddComponentMenu("Pixel Wizard/NPCs/NPC Controller")]
public class NPCController : EnemyController {

	public LayerMask groundLayers;

	private bool m_facingRight = true;
	private float m_horizontal = 1f;

	void FixedUpdate() {
		Move(m_horizontal, maxSpeed);

		// Turns around when a ground collider sits one unit ahead at body height, or when nothing
		// lies one unit ahead and one unit down, which marks a ledge.
		if(Physics2D.OverlapPoint(new Vector2(
			transform.position.x + m_horizontal,
			transform.position.y),groundLayers) || !Physics2D.OverlapPoint(new Vector2(
			transform.position.x + m_horizontal,
			transform.position.y - 1f),groundLayers))
			m_horizontal *= -1f;

		if(m_horizontal > 0f && !m_facingRight)
		{
			m_facingRight = !m_facingRight;
			Flip();
		}
		else if(m_horizontal < 0f && m_facingRight)
		{
			m_facingRight = !m_facingRight;
			Flip();
		}
		
	}
	
	void OnDrawGizmos() {	
		Gizmos.color = Color.red;
		
		Gizmos.DrawWireSphere(new Vector2(
			transform.position.x + GetComponent<Renderer>().bounds.extents.x * m_horizontal,
			transform.position.y),
			0.1f);
		
		Gizmos.color = Color.blue;
		
		Gizmos.DrawWireSphere(new Vector2(
			transform.position.x + GetComponent<Renderer>().bounds.size.x * m_horizontal,
			transform.position.y - 1f),
			0.1f);
	}
}
