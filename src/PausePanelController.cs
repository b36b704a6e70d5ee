/*
 * An empty component whose Start and Update do nothing.
 */
using UnityEngine;

public class PausePanelController : MonoBehaviour {

	void Start () {
		
	}

	void Update () {
		
	}
}
