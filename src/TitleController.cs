using UnityEngine;


/// <summary>
/// Sets the shared startMoveCamera flag when a click's ray first hits the start text's collider.
/// </summary>
public class TitleController : MonoBehaviour
{
	public Camera orthoCamera;
	public GameObject textButtonStart;
	

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonDown(0)){
			Ray ray=orthoCamera.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			
			// Only the nearest hit counts, so another collider in front blocks the button.
			if(Physics.Raycast(ray,out hit)){
				if(hit.collider==textButtonStart.collider){
					AdventureController.startMoveCamera=true;
				}
			}
		}
	}
}
