/*
 * Rotates the object 5 degrees on x and 3 on y every physics step.
 */
using UnityEngine;

public class RotatingObject : MonoBehaviour {
	
	void Start () {
	
	}
	
	void FixedUpdate () {
		transform.Rotate(new Vector3 (5, 3, 0));
	}
}
