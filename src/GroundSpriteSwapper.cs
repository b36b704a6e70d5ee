/*
 * Edit-mode helper whose inspector booleans work as one-shot buttons: group moves the object under
 * the scene's Ground object, and switchSprite steps to the next ground sprite, wrapping to the
 * first. Start disables the component, so Update runs only while it is re-enabled.
 */
using UnityEngine;

[ExecuteInEditMode]
public class GroundSpriteSwapper : MonoBehaviour {

	public bool switchSprite;
	public bool group;
	Transform parent;

	public Sprite[] groundSprites;
	int spriteSelected = 0;

	SpriteRenderer spriteRenderer;

	// Use this for initialization
	void Start () {
		enabled = false;

		parent = GameObject.Find("Ground").transform;

		spriteRenderer = GetComponent<SpriteRenderer>();
	}
	
	// Update is called once per frame
	void Update () {
	
		if(group) {
			transform.parent = parent;
			group = false;
		}

		if(switchSprite) {

			if(spriteSelected == groundSprites.Length - 1)
				spriteSelected = 0;
			else
				spriteSelected++;

			spriteRenderer.sprite = groundSprites[spriteSelected];
			switchSprite = false;
		}
	}
}
