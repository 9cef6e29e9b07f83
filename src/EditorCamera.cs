/*
 * Pans the main camera while either Alt key, the right mouse button or a two-finger touch is held,
 * moving it against the pointer's axis deltas so the view follows the drag.
 */
using UnityEngine;

public class EditorCamera : MonoBehaviour {
	public float scrollArea = 100.0f;
	public float scrollSpeed = 1.0f;
	public float dragSpeed = 1.0f;
		private Vector3 dragStart;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		Transform cameraTransform = Camera.mainCamera.transform;
		
	  if (Input.GetKey("left alt") || 
      Input.GetKey("right alt") || 
      Input.GetMouseButton(1) || 
      Input.touchCount == 2) {
      // Example: a Mouse X of 0.5 with dragSpeed 1 moves the camera 0.5 units along its own
      // negative x axis.
      cameraTransform.Translate(-new Vector3(
				 Input.GetAxis("Mouse X") * dragSpeed, 
				 Input.GetAxis("Mouse Y") * dragSpeed, 
				 0));
   }
	}
}
