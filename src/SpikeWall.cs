/*
 * An enemy wall that slides right along x on each unpaused physics step. It moves at
 * spikeMoveSpeed units per second while the player is within distanceToPlayer, or when there is no
 * player. When the player is farther away it moves four times as fast, so it catches up and then
 * slows near the player.
 */
using UnityEngine;

public class SpikeWall : EnemyController {
	public float spikeMoveSpeed;
	Transform player;
	public Transform startPoint;
	public float distanceToPlayer;


	void FixedUpdate () {
		if(!PixelData.paused)
			MoveSpikes();
	}

	void MoveSpikes () {
		player = FindTarget();
		if(player){
			if(Vector3.Distance(transform.position, player.position) < distanceToPlayer){
				transform.position = Vector2.MoveTowards(transform.position, new Vector2(transform.position.x + 1, transform.position.y), Time.deltaTime * spikeMoveSpeed);
			}
			else {
				transform.position = Vector2.MoveTowards(transform.position, new Vector2(transform.position.x + 1, transform.position.y), Time.deltaTime * (spikeMoveSpeed * 4));
			}
		}
		else{
			transform.position = Vector2.MoveTowards(transform.position, new Vector2(transform.position.x + 1, transform.position.y), Time.deltaTime * spikeMoveSpeed);
		}
	}

}
