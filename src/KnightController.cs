/*
 * Runs a knight boss that walks horizontally and sometimes turns toward the wizard when it is
 * behind. The knight attacks when the wizard is within attackRange of a point two units below it
 * and three seconds have passed since the last attack. An attack fires the Attack trigger and
 * spawns a random minion at a random spawn point. attacking and justHit are true only on that one
 * physics step, and walking resumes on the next.
 */
using UnityEngine;

[AddComponentMenu("Pixel Wizard/Bosses/Knight Controller")]
public class KnightController : EnemyController
{
	public LayerMask groundLayers;
	public float attackRange;
	public bool attacking;
	public bool dead;

	public GameObject[] minions;
	public GameObject[] minionSpawnPoints;

	private int m_animatorSpeedHash;
	private int m_animatorAttackHash;
	private int m_animatorDeadHash;
	private int m_animatorCanBeHitHash;
	private float m_lastHitTime;
	private bool m_facingRight = true;
	private float m_horizontal = 1;
	// Use this for initialization
	void Start()
	{
		m_animatorSpeedHash = Animator.StringToHash("Speed");
		m_animatorAttackHash = Animator.StringToHash("Attack");
		m_animatorDeadHash = Animator.StringToHash("Dead");

		Flip();
		m_lastHitTime = Time.time;
	}

    void FixedUpdate()
    {
        // Checked before the dead return, so the Dead trigger is set again on every step while
        // health stays at zero or below.
        if (health <= 0)
        {
            dead = true;
            animator.SetTrigger(m_animatorDeadHash);
        }
        if (dead)
        {
            return;
        }

		// m_lastHitTime is set in Start, so the three-second cooldown also delays the first attack
		// after the knight appears.
		if (Vector2.Distance(WizardController.instance.transform.position, transform.position - (Vector3.up * 2)) <= attackRange && Time.time > m_lastHitTime + 3)
        {
            justHit = attacking = true;
			animator.SetTrigger(m_animatorAttackHash);

			// The int Random.Range excludes its maximum, so any index can be picked; both arrays
			// need at least one entry.
			Instantiate (minions [Random.Range (0, minions.Length)], minionSpawnPoints [Random.Range (0, minionSpawnPoints.Length)].transform.position, Quaternion.identity);
			m_lastHitTime = Time.time;
        }
        else
        {
            justHit = attacking = false;
        }

		float random = Random.Range (0, 10);
		if (WizardController.instance.transform.position.x < this.transform.position.x && m_facingRight ||
			WizardController.instance.transform.position.x > this.transform.position.x && !m_facingRight) {
			if (random >= 9) {
				m_horizontal *= -1;
			}
		}
		// Walking and turning are skipped on the attack step.
		if (!attacking) {
			animator.SetFloat (m_animatorSpeedHash, Mathf.Abs (m_horizontal));
			
			Move (m_horizontal, maxSpeed);

			if (m_horizontal > 0 && !m_facingRight) {
				m_facingRight = !m_facingRight;
				Flip ();
			} else if (m_horizontal < 0 && m_facingRight) {
				m_facingRight = !m_facingRight;
				Flip ();
			}
		}
    }
}
