/*
 * Spins about the z axis by rotateDir degrees each physics step.
 */
using UnityEngine;

public class RotateGUIAround : MonoBehaviour {
	public int rotateDir = 1;
	void Start () {
	
	}
	
	void FixedUpdate () {
		transform.Rotate(0, 0, 1 * rotateDir);
	}
}
