/*
 * Patrols back and forth and fires a projectile every fireRate seconds whether or not a target
 * exists. It reverses when a point one unit ahead hits a wall or a point 0.2 ahead and one unit
 * down finds no floor.
 */
using UnityEngine;

[AddComponentMenu("Pixel Wizard/Enemies/RedWolf Controller")]

public class RedWolfController : EnemyController
{
	public LayerMask groundLayers;
    public GameObject projectile;
    public float fireRate;

    private float m_nextUsage;
    private float m_horizontal = 1f;
	private bool m_facingRight = true;
	
	
	void FixedUpdate()
	{
		Move(m_horizontal, maxSpeed);

        // m_nextUsage starts at 0, so the first shot comes on the first step after time zero; with
        // fireRate 3, the next follows about three seconds later.
        if(Time.time > m_nextUsage)
        {
            m_nextUsage = Time.time + fireRate;

            // Facing is synced after firing, so a shot fired on the step the wolf reverses still
            // goes the old way.
            int dir = m_facingRight ? 1 : -1;

            GameObject tmpProjectile = Instantiate(projectile, transform.position + (Vector3.right*dir) / 2, Quaternion.identity) as GameObject;

            tmpProjectile.GetComponent<EnemyProjectile>().speed *= dir;
        }
		
		// flip direction if there's a gap/wall ahead
		if (Physics2D.OverlapPoint(new Vector2(
			transform.position.x + (m_horizontal),
			transform.position.y), groundLayers) ||
		    !Physics2D.OverlapPoint(new Vector2(
			transform.position.x + (0.2f*m_horizontal),
			transform.position.y - 1), groundLayers))
		{
			// At x=2 moving left, the probes test (1, y) and (1.8, y-1).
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
