/*
 * Patrols and turns only at walls, while its alpha rises and falls by fadeRate on each physics
 * step between 0 and 1. It starts fully transparent, so its first pass fades it in. Setting left
 * starts it moving left.
 */
using UnityEngine;

[AddComponentMenu("Pixel Wizard/Enemies/Ghost Controller")]

public class GhostController : EnemyController
{
    public LayerMask groundLayers;
    public bool left;
    public float fadeRate;

    private float m_horizontal = 1f;
    private bool m_facingRight = true;
    private bool m_fadeUp;
    private SpriteRenderer m_sprite;

    void Start()
    {
        if(left)
        {
            // m_facingRight stays true here, so the first FixedUpdate flips the sprite to match
            // the left movement.
            m_horizontal *= -1;
        }

        m_sprite = GetComponent<SpriteRenderer>();

        // Setting the colour also forces the RGB tint to white; only alpha varies from here on.
        m_sprite.color = new Color(1,1,1,0);
    }

    void FixedUpdate()
    {
        // The fade direction switches only at the ends: from 0.95 with fadeRate 0.1, FadeUp
        // reaches 1.05, and the next step switches to fading down.
        if (m_sprite.color.a <= 0)
        {
            m_fadeUp = true;
        }

        if (m_sprite.color.a >= 1)
        {
            m_fadeUp = false;
        }

        if (!m_fadeUp)
        {
            FadeDown();
        }

        if (m_fadeUp)
        {
            FadeUp();
        }

        Move(m_horizontal, maxSpeed);
        
        // flip direction if there's a wall ahead
        if (Physics2D.OverlapPoint(new Vector2(
                transform.position.x + (m_horizontal/2),
                transform.position.y), groundLayers))
        {
            // The wall probe sits half a unit ahead at body height.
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

    /// <summary>
    /// The &lt;= 1 test lets alpha pass 1 by up to fadeRate; FadeDown likewise can go below 0.
    /// </summary>
    void FadeUp()
    {
        float alpha = m_sprite.color.a;

        if (alpha <= 1)
        {
            alpha += fadeRate;

            m_sprite.color = new Color(1, 1, 1, alpha);
        }
    }

    void FadeDown()
    {
        float alpha = m_sprite.color.a;

        if (alpha > 0)
        {
            alpha -= fadeRate;

            m_sprite.color = new Color(1, 1, 1, alpha);
        }
    }

    void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(new Vector2(
                transform.position.x + GetComponent<Renderer>().bounds.extents.x * m_horizontal,
                transform.position.y), 0.1f);
    }
}
