/*
 * Pickup that, when collected, spawns amountOfCoins coin prefabs one unit above itself, each with
 * x and y velocity drawn from -5 to 5, then destroys itself.
 */
using UnityEngine;

public class Hat : Pickup {
	
	public int amountOfCoins;
	public GameObject coinPrefab;

	float m_coinForce = 5f;
	
	
	public override void Collect () {
		
		
		
		for(int i = 0; i < amountOfCoins; i++)
		{
			GameObject coin = (GameObject)Instantiate(coinPrefab, transform.position + Vector3.up, Quaternion.identity);
			coin.GetComponent<Rigidbody2D>().velocity = new Vector2(Random.Range(-m_coinForce, m_coinForce), Random.Range(-m_coinForce, m_coinForce));

		}

		Destroy(gameObject);
	}


}
