/*
 * A component whose constructor and collision handler are both empty.
 */
using UnityEngine;

public class MovableController : MonoBehaviour {
	public MovableController(){
		
	}
	void OnCollisionEnter (Collision collision) {
	
	}
}
