/*
 * Wobbles all three axes by the same angle, which is the sine of fixed time times rotationForce
 * degrees.
 */
using UnityEngine;

public class RotateGUI : MonoBehaviour {
	public int rotationForce = 2;
	void Start () {
	
	}
	
	void Update () {
		transform.localEulerAngles = new Vector3(Mathf.Sin(Time.fixedTime)*rotationForce, Mathf.Sin(Time.fixedTime)*rotationForce, Mathf.Sin(Time.fixedTime)*rotationForce);
	}
}
