/*
 * Drives a spinning enemy spit ball that flies right, grows until its x scale reaches 1 and
 * damages the player on contact. It is destroyed on its first hit unless it is a bouncer, which
 * lasts until it hits the player or exceeds bounceLimit.
 */
using UnityEngine;

public class SpitBallController : WizardBehaviour {

    public float speed = 10f;
    public bool bouncer;
    public int bounces;
    public int bounceLimit;

    // Use this for initialization
    void Start()
    {
        rigidbody2D.velocity = new Vector2(speed, 0f);
        rigidbody2D.AddTorque(10f);
    }

    void Update()
    {
        // Growth is per frame, not per second: from scale 0.5 it takes 50 frames to reach 1.
        if (transform.localScale.x < 1f)
            transform.localScale = new Vector3(transform.localScale.x + 0.01f, transform.localScale.y + 0.01f,
                transform.localScale.z);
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
            if (bounces > bounceLimit)
                Destroy(gameObject);
            
        }
    }
}
