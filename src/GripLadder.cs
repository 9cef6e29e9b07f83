/*
 * Snaps a player whose RunnerController.isOnLadderCounter is at 0 or below to 1.7 units under this
 * trigger, and resets that counter to 5 on each stay.
 */
using UnityEngine;

public class GripLadder : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	void OnTriggerStay(Collider other){
		if(other.tag == "Player"){
			if(RunnerController.isOnLadderCounter <= 0)
			{
				other.transform.position = new Vector3(other.transform.position.x, transform.position.y-1.7f, other.transform.position.z);
			}
			RunnerController.isOnLadderCounter = 5;
		}
	}
}
