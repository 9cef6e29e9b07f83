using UnityEngine;

public class SurvivalModeButton : MonoBehaviour {

	public Camera orthoCamera;
	public TextMesh needMoreAlu;
	public int neededNum=20; // number of needed aluminium coins to unlock
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
		if(LevelsController.sumOfAluminium>=neededNum)
		{
			needMoreAlu.text=string.Empty;
			
			// Hidden only once; after that the button stays clickable without further work.
			if(needMoreAlu.gameObject.active)
			{
				needMoreAlu.gameObject.SetActiveRecursively(false);
			}
			
			if(Input.GetMouseButtonDown(0))
			{
				Ray ray = orthoCamera.ScreenPointToRay(Input.mousePosition);
				RaycastHit hit;
				if(Physics.Raycast(ray, out hit))
				{
					if(hit.collider == gameObject.collider)
					{
						LoadingController.LoadLevel("survival1");
					}
				}		 
			}
		}
		else
		{
			// Example: 12 coins with neededNum 20 shows "need 8 more aluminium".
			needMoreAlu.text="need " + (neededNum - LevelsController.sumOfAluminium) + " more aluminium";
		}
	}
}
