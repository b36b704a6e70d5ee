/*
 * Patrols left and right, reversing at walls and ledges found by two point probes ahead of the
 * body, and turns back toward the target when it is behind. Once the target comes within
 * attackRange, takenDamage latches true and the Attack coroutine starts. The coroutine spits three
 * hair balls half a second apart and then waits two more seconds before clearing attacking. The
 * attacking flag keeps a second volley from starting while one runs. While takenDamage stays true,
 * a new volley starts on the first step after the previous one ends.
 */
using UnityEngine;
using System.Collections;

public class BeardWomanController : EnemyController
{
    public LayerMask groundLayers;
    public float attackRange;
    public bool attacking;
    public GameObject hairBallPrefab;
    public Transform spitPoint;
    
    /// <summary>
    /// Movement sign, only ever switched between -1 and 1; it starts at -1 so it agrees with
    /// m_facingRight starting false.
    /// </summary>
    private float m_horizontal = -1f;
    private bool m_facingRight;
    private Transform m_player;
    private Animator anim;

        
    void Start()
    {
        anim = GetComponent<Animator>();
    }

    void FixedUpdate()
    {
        // The target is fetched every physics step; every read of m_player below tests it for null.
        m_player = FindTarget();

        // The range test only sets takenDamage and never clears it, so attacks continue after the
        // target leaves range.
        if (!takenDamage)
        {
			if (m_player && Vector3.Distance(transform.position, m_player.position) < attackRange && !attacking)
			{
				takenDamage = true;
			}
        }

        if (takenDamage && !attacking)
        {
            // StartCoroutine runs Attack up to its first yield straight away, so attacking is
            // already true on the next step and no second coroutine starts.
            StartCoroutine("Attack");
        }

        Move(m_horizontal, maxSpeed);

        // flip direction if there's a gap/wall ahead
        if (Physics2D.OverlapPoint(new Vector2(
                transform.position.x + (0.4f*m_horizontal),
                transform.position.y), groundLayers) ||
            !Physics2D.OverlapPoint(new Vector2(
                transform.position.x + (0.2f*m_horizontal),
                transform.position.y - 1.3f), groundLayers))
        {
            // Reached when the probe 0.4 ahead at body height hits ground (a wall) or the probe
            // 0.2 ahead and 1.3 down finds none (a ledge); at x=5 facing right they test (5.4, y)
            // and (5.2, y-1.3).
            m_horizontal *= -1f;
        }

        // Keeps the sprite's facing in step with the sign of m_horizontal, flipping at most once
        // per step.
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

        // Reverses toward a target that is behind; the sprite itself flips on the next step, in
        // the block above.
        if (m_facingRight && m_player)
        {
        	if(m_player.position.x < transform.position.x)
        	{
            	m_horizontal *= -1f;
        	}
        }

        if(!m_facingRight && m_player)
        {
        	if(m_player.position.x > transform.position.x)
        	{
        		m_horizontal *= -1f;
        	}
        }
    }

    /// <summary>
    /// Direction is read once at the start, so all three hair balls fly toward the side faced when
    /// the volley began, even if the enemy turns during it; one volley lasts three seconds in all.
    /// </summary>
    IEnumerator Attack()
    {
        int direction;

        if(m_facingRight)
        {
            direction = 1;
        }
        else
        {
            direction = -1;
        }

        attacking = true;
        anim.SetTrigger("Spit");

        GameObject hairBall = Instantiate(hairBallPrefab, spitPoint.position, transform.rotation) as GameObject;
        hairBall.GetComponent<SpitBallController>().speed *= direction;

        yield return new WaitForSeconds(0.5f);

            anim.SetTrigger("Spit");

			GameObject hairBall2 = Instantiate(hairBallPrefab, spitPoint.position, transform.rotation) as GameObject;
			hairBall2.GetComponent<SpitBallController>().speed *= direction;

        yield return new WaitForSeconds(0.5f);

            anim.SetTrigger("Spit");

			GameObject hairBall3 = Instantiate(hairBallPrefab, spitPoint.position, transform.rotation) as GameObject;
			hairBall3.GetComponent<SpitBallController>().speed *= direction;

        yield return new WaitForSeconds(2f);

            attacking = false;

        yield break;
    }

    /// <summary>
    /// Draws the two probe points at the same offsets FixedUpdate tests, plus the attackRange
    /// circle, so these offsets must change together with the probes.
    /// </summary>
    void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(new Vector2(
                transform.position.x + (0.4f*m_horizontal),
                transform.position.y), 0.1f);

        Gizmos.color = Color.blue;
        Gizmos.DrawWireSphere(new Vector2(
                transform.position.x + (0.2f*m_horizontal),
                transform.position.y - 1.3f), 0.1f);

        Gizmos.color = Color.cyan;
        Gizmos.DrawWireSphere(transform.position,attackRange);
    }
}
