using UnityEngine;

public class ScoresButton : MonoBehaviour {

	public Camera orthoCamera;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(Input.GetMouseButtonDown(0))
		{
			Ray ray = orthoCamera.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			if(Physics.Raycast(ray, out hit))
			{
				// Only clicks whose ray first hits this object's collider count; a collider in
				// front blocks the button.
				if(hit.collider == gameObject.collider)
				{
					LoadingController.LoadLevel("scores");
				}
			}		 
		}
	}
}
