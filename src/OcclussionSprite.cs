using UnityEngine;
using System.Collections;


[AddComponentMenu("Pixel Wizard/World/Occlusion Sprite")]
[RequireComponent(typeof(Collider2D))]
public class OcclussionSprite : WizardBehaviour {
		
	public bool smoothTransition = true;
	public float transitionTime = 1f;

	public SpriteRenderer spriteRenderer {
		get 
		{ 

			if(!m_spriteRenderer)
				m_spriteRenderer = GetComponent<SpriteRenderer>();

			return m_spriteRenderer;
		}

		set {m_spriteRenderer = value;}
	}
	private SpriteRenderer m_spriteRenderer;

	private bool m_isOccluding = false;

	void Awake() {
		GetComponent<Collider2D>().isTrigger = true;
	}

	/// <summary>
	/// Entering hides the sprite, making the area behind it visible; leaving shows it again.
	/// </summary>
	void OnTriggerEnter2D(Collider2D coll) {
		if(coll.gameObject.CompareTag("Player"))
		{
			Occlude(false);
		}
	}

	void OnTriggerExit2D(Collider2D coll) {
		if(coll.gameObject.CompareTag("Player"))
		{
			Occlude(true);
		}
	}

	void Occlude(bool status) {

		if(smoothTransition)
		{
			// In case we are already occluding, we must stop the coroutine that is already
			// running and run a new one, otherwise Unity would slow down a LOT, coz it would
			// be running the same coroutine a lot of times
			if(m_isOccluding)
				StopCoroutine("LerpOcclusion");
			StartCoroutine("LerpOcclusion", status ? 1f : 0f);
		}
		else
			spriteRenderer.enabled = status;
	}

	IEnumerator LerpOcclusion(float target) {

		m_isOccluding = true;
		// Fades from the current alpha, so an interrupted fade continues from where it stopped.
		float alpha = spriteRenderer.color.a;
		Color color = spriteRenderer.color;
		
		// With transitionTime 1 and 60 fps, t grows by about 0.017 per frame; the loop exits
		// before t reaches 1, so the target alpha is set after it.
		for (float t = 0f; t < 1.0f; t += Time.deltaTime/transitionTime) {
			color.a = Mathf.Lerp(alpha, target, t);
			spriteRenderer.color = color;
			yield return null;
		}
		color.a = target;
		spriteRenderer.color = color;
		m_isOccluding = false;
	}



}
