/*
 * Patrols back and forth, reversing at walls and ledges, until takenDamage is set. From then on
 * the ledge and wall probes are skipped, and on each step it turns toward the target found by
 * FindTarget, so it chases it. If no target is found, takenDamage is cleared and patrolling
 * resumes.
 */
using UnityEngine;

[AddComponentMenu("Pixel Wizard/Enemies/Skeleton Controller")]

public class SkeletonController : EnemyController
{
    public LayerMask groundLayers;

    private float m_horizontal = 1f;
    private bool m_facingRight = true;
    Transform m_player;

    void FixedUpdate()
    {
        // Move runs before any turn, so a direction change takes effect on the next step.
        Move(m_horizontal, maxSpeed);

        // While chasing, this check is skipped, so nothing here stops the skeleton at walls or
        // ledges.
        if (!takenDamage)
        {
            // flip direction if there's a gap/wall ahead
            if (Physics2D.OverlapPoint(new Vector2(
                    transform.position.x + (m_horizontal),
                    transform.position.y), groundLayers) ||
                !Physics2D.OverlapPoint(new Vector2(
                    transform.position.x + (m_horizontal),
                    transform.position.y - 1), groundLayers))
            {
                m_horizontal *= -1f;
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

        // Facing has already been synced above, so Attack compares against this step's facing, and
        // its change to m_horizontal flips the sprite on the next step.
        if (takenDamage)
        {
            m_player = FindTarget();

            if (m_player)
            {
                Attack(m_player, transform, m_facingRight);
            }
            else
            {
                takenDamage = false;
            }
        }
    }

    /// <summary>
    /// Reads m_player rather than the player argument; m_horizontal flips only when the target is
    /// on the side the skeleton faces away from.
    /// </summary>
    void Attack(Transform player, Transform enemy, bool facingRight)
    {
        if(m_player.position.x < enemy.position.x && facingRight)
        {
            m_horizontal *= -1f;
        }

        if(m_player.position.x > enemy.position.x && !facingRight)
        {
            m_horizontal *= -1f;
        }
    }

    void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(new Vector2(
            transform.position.x + GetComponent<Renderer>().bounds.extents.x * m_horizontal,
            transform.position.y), 0.1f);

        Gizmos.color = Color.blue;
        Gizmos.DrawWireSphere(new Vector2(
            transform.position.x + GetComponent<Renderer>().bounds.size.x * m_horizontal,
            transform.position.y - 1), 0.1f);
    }
}
