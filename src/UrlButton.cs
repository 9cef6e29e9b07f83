using UnityEngine;


/// <summary>
/// Opens urlToOpen when a click's ray first hits this object's own collider; needs a collider on
/// it.
/// </summary>
public class UrlButton : MonoBehaviour
{
	public Camera orthoCamera;
	public string urlToOpen;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonDown(0)){
			Ray ray=orthoCamera.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			
			if(Physics.Raycast(ray,out hit)){
				if(hit.collider==gameObject.collider){
					Application.OpenURL(urlToOpen);
				}
			}
		}
	}
		
}
