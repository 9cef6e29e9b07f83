/*
 * Loads the scene named levelname through LoadingController when a click's ray from orthoCamera
 * hits this object's collider before any other.
 */
using UnityEngine;

public class SwitchSceneButton : MonoBehaviour {

	public string levelname;
	
	public Camera orthoCamera;
	
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonDown(0))
		{
			Ray ray = orthoCamera.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			if(Physics.Raycast(ray, out hit))
			{
				if(hit.collider == gameObject.collider)
				{
					LoadingController.LoadLevel(levelname);
				}
			}		 
		}
	}
}
