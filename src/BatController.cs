/*
 * Moves the bat toward its target on each physics step while the target is nearer than
 * attackDistance, and clears the stored direction when it is farther away. The target is looked up
 * only once, in Start, so if none is found then, every FixedUpdate returns straight away.
 */
using UnityEngine;

[AddComponentMenu("Pixel Wizard/Enemies/Bat Controller")]

public class BatController : EnemyController
{
    public float attackDistance = 5f;

    private Transform m_target;

    private Vector2 m_targetDirection;
    void Start()
    {
        m_target = FindTarget();
    }

    void FixedUpdate()
    {
        if (!m_target)
		{
            return;
		}

        // target has been found, check if it's close enough to attack

        if (Vector2.Distance(transform.position, m_target.position) < attackDistance)
        {
           // set target-direction, clamped to unit length
            m_targetDirection = m_target.position - transform.position;
            // Caps the length at 1 without lengthening short offsets: a target 4 units right gives
            // (4,0) and then (1,0), while one 0.5 units right stays (0.5,0).
            m_targetDirection = Vector2.ClampMagnitude(m_targetDirection,1f);
            
            // The second argument passes maxSpeed for x and twice that for y.
            Move(m_targetDirection, new Vector2(maxSpeed, maxSpeed * 2));
        }
        else if (m_targetDirection != Vector2.zero)
        {
            m_targetDirection = Vector2.zero;
        }
    }

    /// <summary>
    /// Returns a random float between -16.7 and 32.98.
    /// </summary>
    public static float GetACoolFloat()
    {
        return Random.Range(-16.7f, 32.98f);
    }
}
