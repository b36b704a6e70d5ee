/*
 * Controls an enemy that starts invisible, fades in while the player is within huntingRange, and
 * fades out otherwise. Entering that range sets takenDamage. From then on it walks at maxSpeed and
 * may turn toward the player each step. The sign of the direction drives the sprite flip.
 */
using UnityEngine;

[AddComponentMenu("Pixel Wizard/Enemies/Vampire Controller")]
public class VampireController : EnemyController {

	public LayerMask groundLayers;
	float m_horizontal = 1;
	Transform m_player;
	bool m_facingRight = true;

	public float huntingRange;

	public float fadeRate;

	SpriteRenderer m_sprite;

	void Start () {
		m_sprite = GetComponent<SpriteRenderer>();
		m_sprite.color = new Color(1f, 1f, 1f, 0f);
	}

	void FixedUpdate () {
		m_player = FindTarget();
		if(m_player){
			if(Vector3.Distance(transform.position, m_player.position) < huntingRange)
			{
				takenDamage = true;
				FadeUp();
			}
			else{
				FadeDown();
			}

			if(takenDamage){
				Move(m_horizontal, maxSpeed);
				Attack (m_player, transform, m_facingRight);
			}
		}
		
		if(m_horizontal > 0 && !m_facingRight) {
			m_facingRight = !m_facingRight;
			Flip();
		}
		else if(m_horizontal < 0 && m_facingRight) {
			m_facingRight = !m_facingRight;
			Flip();
		}
	}

	void FadeUp () {
		float alpha = m_sprite.color.a;
		if(alpha <= 1f)
		{
			// Alpha changes by fadeRate each physics step; with fadeRate 0.05, it goes from 0 to 1
			// in 20 steps.
			alpha += fadeRate;
			m_sprite.color = new Color(1f, 1f, 1f, alpha);
		}
	}

	void FadeDown () {
		float alpha = m_sprite.color.a;
		if(alpha > 0f)
		{
			alpha -= fadeRate;
			m_sprite.color = new Color(1f, 1f, 1f, alpha);
		}
	}

	
	void Attack (Transform player, Transform enemy, bool  facingRight)
	{
		// Random.Range with two ints returns 0 to 9, so only a 9 passes. That gives a one in ten
		// chance each step to turn toward a player who is behind it.
		float randomNumber = Random.Range(0, 10);
		if(m_player.position.x < enemy.position.x && facingRight && randomNumber >= 9)
		{
			m_horizontal *= -1;
		}
		if(m_player.position.x > enemy.position.x && !facingRight && randomNumber >= 9)
		{
			m_horizontal *= -1;
		}
	}

	void OnDrawGizmos () {
		Gizmos.color = Color.red;
		Gizmos.DrawWireSphere((new Vector2(transform.position.x + GetComponent<Renderer>().bounds.extents.x * m_horizontal, transform.position.y)), 0.1f);
		Gizmos.color = Color.blue;
		Gizmos.DrawWireSphere((new Vector2(transform.position.x + GetComponent<Renderer>().bounds.size.x * m_horizontal, transform.position.y - 1)), 0.1f);
	}
}
