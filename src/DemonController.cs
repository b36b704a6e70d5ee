/*
 * Hunts the target once it comes within huntingRange, latching takenDamage true. While hunting it
 * walks, fires a projectile every fireRate seconds, sometimes turns toward the target, and jumps
 * at walls or ledges when grounded. Whenever a target exists, the sprite is turned to face it. The
 * last block then turns the sprite to match m_horizontal, so the final facing on each step follows
 * the direction of movement.
 */
using UnityEngine;

[AddComponentMenu("Pixel Wizard/Enemies/Demon Controller")]

public class DemonController : EnemyController
{
	public LayerMask groundLayers;

	public float huntingRange;
	public float jumpForce;
	public float fireRate;
	public GameObject projectile;

	private float m_horizontal = 1f;
	private bool m_facingRight = true;
	Transform m_player;
	private float m_nextUsage;
	bool m_grounded;
	Animator anim;


	void Start()
	{
		anim = GetComponent<Animator>();
	}

	void FixedUpdate()
	{
		// Grounded when a 0.2-radius circle at the bottom edge of the renderer bounds overlaps
		// groundLayers.
		m_grounded = Physics2D.OverlapCircle(new Vector2(transform.position.x,transform.position.y - GetComponent<Renderer>().bounds.extents.y), 0.2f, groundLayers);

		m_player = FindTarget();

		if(m_player)
		{
			if(Vector3.Distance(transform.position, m_player.position) < huntingRange)
			{
				takenDamage = true;
			}
		
			if(takenDamage)
			{
			    anim.SetFloat("speed",1);
				Move(m_horizontal, maxSpeed);

				// Cooldown: with fireRate 2, a shot at Time.time 10.1 blocks the next until after
				// 12.1; m_nextUsage starts at 0, so the first shot comes on the first hunting
				// step.
				if(Time.time > m_nextUsage)
				{
					m_nextUsage = Time.time + fireRate;

					int dir = m_facingRight ? 1 : -1;

					// Spawns half a unit ahead on the facing side; at (3,2) facing left the
					// projectile appears at (2.5,2), and its speed is negated.
					GameObject tmpProjectile = Instantiate(projectile, transform.position + (Vector3.right*dir) / 2, Quaternion.identity) as GameObject;

					tmpProjectile.GetComponent<EnemyProjectile>().speed *= dir;
				}

				if(m_player)
				{
	        		Attack(m_player, transform, m_facingRight);
				}
	        	else
	        	{
	            	takenDamage = false;
	        	}

		        // jump if there's a gap/wall ahead
		        if (Physics2D.OverlapPoint(new Vector2(
		                transform.position.x + (m_horizontal),
		                transform.position.y), groundLayers) ||
		            !Physics2D.OverlapPoint(new Vector2(
		                transform.position.x + (m_horizontal),
		                transform.position.y - 1), groundLayers))
		        {
		        	// Jumps only from the ground; clearing m_grounded stops a second impulse this
		        	// step, and the circle test sets it again next step.
		        	if(m_grounded)
		        	{
		        		m_grounded = false;
		            	rigidbody2D.AddForce(new Vector2(0, jumpForce));
		        	}
		        }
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

	/// <summary>
	/// Random.Range with int arguments returns 0 to 9, so temp &gt;= 9 holds one step in ten; the
	/// comparison reads m_player rather than the player argument.
	/// </summary>
	void Attack(Transform player, Transform enemy, bool facingRight)
	{
		float temp = Random.Range(0,10);

		if(m_player.position.x < enemy.position.x && facingRight && temp >= 9f)
		{
    		m_horizontal *= -1f;
    	}
    	
    	if(m_player.position.x > enemy.position.x && !facingRight && temp >= 9f)
    	{
    		m_horizontal *= -1f;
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
