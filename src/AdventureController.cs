using UnityEngine;

/// <summary>
/// Hub room: once the title's start was clicked, a click walks the hero to the point hit or to the
/// character hit, which is then selected; a click while a dialog is open closes it.
/// </summary>
public class AdventureController : MonoBehaviour {
	public static bool startMoveCamera = false;
	public GameObject hero;
	public GameObject target;
	public GameObject selectedCharacter;
	public bool dialogOn;
	public float walkSpeed = 4.0f;
	// The flag as it stood at the end of the last Update, so the start's own click is not taken.
	bool started;
	
	// Update is called once per frame
	void Update () {
		if(started && Input.GetMouseButtonDown(0)) {
			if(dialogOn){
				dialogOn = false;
				selectedCharacter = null;
			}else{
				Ray ray = Camera.mainCamera.ScreenPointToRay(Input.mousePosition);
				RaycastHit hit;
				if(Physics.Raycast(ray, out hit)){
					if(hit.collider.GetComponent<TalkableCharacter>() != null){
						selectedCharacter = hit.collider.gameObject;
						target.transform.position = selectedCharacter.transform.position;
					}else{
						selectedCharacter = null;
						target.transform.position = hit.point;
					}
				}
			}
		}
		
		// The hero walks on the floor, so only the horizontal distance to the target counts.
		Vector3 toTarget = target.transform.position - hero.transform.position;
		toTarget.y = 0;
		float step = walkSpeed * Time.deltaTime;
		if(toTarget.magnitude > step){
			hero.transform.position += toTarget.normalized * step;
		}else{
			hero.transform.position += toTarget;
		}
		started = startMoveCamera;
	}
}
