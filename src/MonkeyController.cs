/*
 * When the target is within attackRange the monkey stops walking and throws spinning projectiles
 * on a fireRate cooldown, turning toward the target after each throw. Otherwise it patrols. The
 * wall and ledge probes run on every step, even while it stands still, so m_horizontal can also
 * flip during an attack. The Animator's Attack bool follows the in-range test, and Fire is
 * triggered on each throw.
 */
using UnityEngine;

public class MonkeyController : EnemyController
{
    public Animator anim;
	public LayerMask groundLayers;
	public float fireRate;
	public float attackRange;
	public GameObject projectile;
	private float m_horizontal = 1f;
	private bool m_facingRight = true;
	Transform m_player;
	private float m_nextUsage;
		
		
	void Start()
	{
		// The Animator assigned in the Inspector is replaced by the one on this object.
		anim = GetComponent<Animator>();
	}
	
	void FixedUpdate()
	{
		m_player = FindTarget();

		if(m_player)
		{
			// In range, Move is not called, so the monkey holds position while attacking.
			if(Vector3.Distance(transform.position, m_player.position) < attackRange)
			{
				Attack();			
                anim.SetBool("Attack", true);
			}
			else
			{
				MoveMonkey();
                anim.SetBool("Attack", false);
			}
		}
        else
        {
            MoveMonkey();
            anim.SetBool("Attack", false);
        }

		// flip direction if there's a gap/wall ahead
		if (Physics2D.OverlapPoint(new Vector2(
			transform.position.x + (0.4f*m_horizontal),
			transform.position.y), groundLayers) ||
		    !Physics2D.OverlapPoint(new Vector2(
			transform.position.x + (0.2f*m_horizontal),
			transform.position.y - 1), groundLayers))
		{
			// The probes are 0.4 ahead at body height for walls and 0.2 ahead, one unit down, for
			// ledges.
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

	void MoveMonkey()
	{
    	Move(m_horizontal, maxSpeed);
	}

	/// <summary>
	/// m_player is non-null here because Attack is only called inside the m_player test in
	/// FixedUpdate.
	/// </summary>
	void Attack()
	{
		if(Time.time > m_nextUsage)
		{
			m_nextUsage = Time.time + fireRate;

			int dir = m_facingRight ? 1 : -1;

			GameObject tmpProjectile = Instantiate(projectile, transform.position + (Vector3.right*dir) / 2, Quaternion.identity) as GameObject;

			tmpProjectile.GetComponent<EnemyProjectile>().speed *= dir;
			// The unit torque makes the thrown projectile spin; it needs a Rigidbody2D on the
			// prefab.
			tmpProjectile.GetComponent<Rigidbody2D>().AddTorque(1);

		    anim.SetTrigger("Fire");

		    // The turn changes only m_horizontal; the sprite flips later in FixedUpdate once the
		    // sign disagrees with m_facingRight.
		    if(m_facingRight)
		    {
		        if(m_player.position.x < transform.position.x)
		        {
		            m_horizontal *= -1f;
		        }
		    }
		    	
		    if(!m_facingRight)
		    {
		        if(m_player.position.x > transform.position.x)
		        {
		        	m_horizontal *= -1f;
		        }
		    }
		}
	}

}
