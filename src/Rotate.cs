using UnityEngine;

public class Rotate : MonoBehaviour {

	public Vector3 angle;
	public float speed;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// angle is scaled by speed, so e.g. angle (0,0,1) and speed 90 turns 90 degrees per
		// second.
		transform.eulerAngles += angle * speed * Time.deltaTime;
	}
}
