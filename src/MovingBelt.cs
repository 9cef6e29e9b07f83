/*
 * A conveyor trigger that writes static state on RunnerController while a player stays inside, and
 * sets ragdoll velocity along its direction.
 */
using UnityEngine;

public class MovingBelt : MonoBehaviour {
	private Rigidbody ragdoll;
	public RunnerController.Directions direction = RunnerController.Directions.Left;
	void Start () {
	
	}
	
	void OnTriggerStay (Collider other) {
		if (other.tag == "Player") {
			// This is rewritten on every stay callback.
			RunnerController.isOnMovingCounter = 5;
			RunnerController.beltDirection = direction;
		}
		if (other.tag == "Ragdoll") {
			if(direction == RunnerController.Directions.Left){
				// This overwrites the ragdoll's velocity rather than adding to it.
				other.rigidbody.velocity = new Vector3(-10, 0, 0);
			}
			if(direction == RunnerController.Directions.Right){
				other.rigidbody.velocity = new Vector3(10, 0, 0);
			}
		}
		
		
	}
}
