/*
 * Moves the platform around a closed loop of waypoints, spending timeBetweenTargets seconds on
 * each leg, and carries the player by parenting it to the platform while it is inside the trigger.
 */
using UnityEngine;
using System.Collections.Generic;

public class MovingPlatform : WizardBehaviour {

	public List<Vector3> waypoints = new List<Vector3>();
	public int currentWaypointIndex = 0;
	public float timeBetweenTargets = 1f;
	float time;

	void Update () {

		time += Time.deltaTime;
		// Lerp clamps its factor to 1, so once time reaches timeBetweenTargets the position equals
		// the next waypoint exactly, and the equality check below can advance the index.
		transform.position = Vector3.Lerp(
			waypoints[currentWaypointIndex],
			waypoints[(int)Mathf.Repeat(currentWaypointIndex + 1, waypoints.Count)],
			time/timeBetweenTargets);

		if(transform.position == waypoints[(int)Mathf.Repeat(currentWaypointIndex + 1, waypoints.Count)])
		{
			currentWaypointIndex++;
			currentWaypointIndex = (int)Mathf.Repeat(currentWaypointIndex, waypoints.Count);
			time = 0f;
		}

	}

	void OnTriggerEnter2D(Collider2D other) {
		if(other.CompareTag("Player"))
			other.transform.parent = transform;
	}

	void OnTriggerExit2D(Collider2D other) {
		if(other.CompareTag("Player"))
			other.transform.parent = null;
	}

	void OnDrawGizmos() {

		Gizmos.color = Color.red;

		for (int i = 0; i < waypoints.Count; i++) {

			Gizmos.DrawWireSphere(waypoints[i], 0.5f);
			Gizmos.DrawLine(
				waypoints[i],
				waypoints[(int)Mathf.Repeat(i + 1, waypoints.Count)]);

			Gizmos.DrawWireSphere(waypoints[i], 0.5f);
		}
	}
}
