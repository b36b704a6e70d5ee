using UnityEngine;

public class Coin : Pickup {

	[Range(0f, 1f)]
	public float activationDelay;
	public GameObject particlesPrefab;
	public GameObject coinSound;

	/// <summary>
	/// Until ActivateTrigger runs, the collider is solid, so the coin bounces physically instead of
	/// being collected.
	/// </summary>
	void Start() {

		// Activating the collider after a delay to prevent the player from picking the coins
		// up because they get spawned inside the player :3
		if(activationDelay > 0f)
			Invoke("ActivateTrigger", activationDelay);
		else
			ActivateTrigger();

		coinSound = GameObject.Find("CoinSound");
	}

	public override void Collect () {
		PixelData.coins++;
		
		GameObject go = (GameObject)Instantiate(particlesPrefab, transform.position, Quaternion.identity);
		// The particle object lives only as long as its system's duration.
		Destroy(go, go.GetComponent<ParticleSystem>().duration);

		if(!PixelData.muteAudio)
			coinSound.GetComponent<AudioSource>().Play();

		Destroy(gameObject);
	}

	void ActivateTrigger() {
		GetComponent<Collider2D>().isTrigger = true;

	}

}
