/*
 * Sets the player's WizardLife.health to 0 on contact and deals burnDamage to enemies through
 * ApplyDamage.
 */
using UnityEngine;

public class Spikes : MonoBehaviour {
	
	public int burnDamage = 1000;
	
	void OnTriggerEnter2D(Collider2D coll) {
		if(coll.gameObject.CompareTag("Player"))
			coll.gameObject.GetComponent<WizardLife>().health = 0;
		if(coll.gameObject.CompareTag("Enemy"))
			coll.gameObject.GetComponent<EnemyController>().ApplyDamage(burnDamage);
	}
}
