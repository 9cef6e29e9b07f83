/*
 * Gives this grip to a runner that enters it, setting rotatorObject and isRotating on that runner.
 */
using UnityEngine;

public class RotatorGrip : MonoBehaviour {
	public RotatorGrip(){
		
	}
	// Use this for initialization
	void Start () {
	
	}
	
	void OnTriggerEnter (Collider other) {
		// The runner is skipped if it is already rotating or already holds this grip.
		if (other.tag == "Player" && other.GetComponent<RunnerController>().rotatorObject != gameObject && other.GetComponent<RunnerController>().isRotating == false) {
			other.GetComponent<RunnerController>().rotatorObject = gameObject;
			other.GetComponent<RunnerController>().isRotating = true;
		}
	}
}
