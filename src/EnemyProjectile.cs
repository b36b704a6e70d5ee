/*
 * Moves an enemy shot right at a fixed speed and damages the player on contact. A non-bouncing
 * shot is destroyed by its first collision.
 */
using UnityEngine;

public class EnemyProjectile : WizardBehaviour
{

    public float speed = 10f;
    public bool bouncer;
    public int bounces;
    public int bounceLimit;

	// Use this for initialization
	void Start ()
    {
        rigidbody2D.velocity = new Vector2(speed, 0f);
	}

    void OnCollisionEnter2D(Collision2D coll)
    {
        bounces++;
        if (!bouncer)
        {
            if (coll.gameObject.CompareTag("Player"))
            {
                coll.gameObject.GetComponent<WizardLife>().ApplyDamage();
            }
            Destroy(gameObject);
        }
        else
        {
            if (coll.gameObject.CompareTag("Player"))
            {
                coll.gameObject.GetComponent<WizardLife>().ApplyDamage();
                Destroy(gameObject);
            }
            // A bouncing shot that misses the player survives collisions up to bounceLimit. With
            // bounceLimit 2, the third collision makes bounces 3 and destroys it.
            if (bounces > bounceLimit)
                Destroy(gameObject);

        }
    }
}
