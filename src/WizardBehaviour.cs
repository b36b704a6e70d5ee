/*
 * Base behaviour that hides MonoBehaviour's component shortcuts behind caching properties. Each
 * one fetches its component on first use and reuses it afterwards. It also switches enemy and
 * projectile objects on and off as they enter and leave camera view.
 */
using UnityEngine;

public class WizardBehaviour : MonoBehaviour
{
    private Rigidbody2D m_rigidbody2D;
    private GameObject m_gameObject;
    private Transform m_transform;
    private Animator m_animator;
    private EnemyController m_enemyController;
    private Projectile m_projectile;

    public new Rigidbody2D rigidbody2D
    {
        get
        {
            // Only a non-null result stays cached, so a missing or destroyed component is looked
            // up again on every access.
            if (m_rigidbody2D == null)
                m_rigidbody2D = GetComponent<Rigidbody2D>();
            return m_rigidbody2D;
        }
        // Each setter replaces the cached reference; setting null makes the next get fetch the
        // component again.
        set { m_rigidbody2D = value; }
    }

    public new GameObject gameObject
    {
        get
        {
            if (m_gameObject == null)
                m_gameObject = base.gameObject;
            return m_gameObject;
        }
        set { m_gameObject = value; }
    }

    public new Transform transform
    {
        get
        {
            if (m_transform == null) m_transform = GetComponent<Transform>();
            return m_transform;
        }
        set { m_transform = value; }
    }

    public Animator animator
    {
        get
        {
            if (m_animator == null) m_animator = GetComponent<Animator>();
            return m_animator;
        }
        set { m_animator = value; }
    }

    public EnemyController enemyController
    {
        get
        {
            if (m_enemyController == null) m_enemyController = GetComponent<EnemyController>();
            return m_enemyController;
        }
        set { m_enemyController = value; }
    }

    public Projectile projectileComponent
    {
        get
        {
            if (m_projectile == null) m_projectile = GetComponent<Projectile>();
            return m_projectile;
        }
        set { m_projectile = value; }
    }

    void OnBecameVisible()
    {
        // Unity's implicit bool conversion treats absent components as false, so only objects
        // carrying an EnemyController or a Projectile are reactivated.
        if (enemyController || projectileComponent)
        {
            gameObject.SetActive(true);
        }
    }
    void OnBecameInvisible()
    {
        // Projectiles leaving view are deactivated rather than destroyed, which keeps them
        // reusable.
        if (projectileComponent)
        {
            gameObject.SetActive(false);
        }
    }
}
