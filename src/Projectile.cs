/*
 * Moves a player shot horizontally in the wizard's facing direction and freezes it while the game
 * is paused. On impact it damages enemies, spawns particles and deactivates itself instead of
 * being destroyed, so enabling it again reuses it.
 */
using UnityEngine;

[AddComponentMenu("Pixel Wizard/Weapons/Projectile")]
[RequireComponent(typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(Animator))]
public class Projectile : WizardBehaviour
{
    public GameObject onHitParticles;
    /// <summary>
    /// Velocity captured in OnEnable, restored when the game resumes after a pause.
    /// </summary>
    private Vector2 m_speed;
    private bool m_wasPaused;

    public float speed = 10f;
    public int damage = 1;

    void OnCollisionEnter2D(Collision2D coll)
    {
        if (coll.gameObject.CompareTag("Shield"))
        {
            gameObject.SetActive(false);
            return;
        }
        if (coll.gameObject.CompareTag("Enemy"))
        {
            coll.gameObject.GetComponent<EnemyController>().ApplyDamage(damage);
        }

        if (onHitParticles != null)
        {
            GameObject explosionObj = (GameObject)Instantiate(onHitParticles, transform.position, Quaternion.identity);
            Destroy(explosionObj, explosionObj.GetComponent<ParticleSystem>().duration);
        }

        gameObject.SetActive(false);
    }

    void Update()
    {
        if (!PixelData.paused)
        {
            if (m_wasPaused)
            {
                rigidbody2D.velocity = m_speed;
                m_wasPaused = false;
            }
        }
        else
        {
            rigidbody2D.velocity = Vector2.zero;
            m_wasPaused = true;
        }
    }

    void OnEnable()
    {
        // Speed is reset before the facing sign is applied; otherwise each reuse would multiply
        // the sign left by the previous use.
        this.speed = 10f;
        this.speed *= WizardController.instance.m_facingRight ? 1 : -1;
        rigidbody2D.velocity = new Vector2(this.speed, 0f);
        m_speed = rigidbody2D.velocity;
    }

    /// <summary>
    /// Returns true when the projectile exists and false when it compares equal to null under
    /// Unity's null check.
    /// </summary>
    public static bool operator !(Projectile projectile)
    {
        if (projectile == null)
            return false;
        return true;
    }
}
