using UnityEngine;

public class InteractionObject : MonoBehaviour {
	public bool isLastLevelWarper;
	public string sceneToGoName = string.Empty;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter(Collider other){
		if(other.tag == "Player"){
			// Loads the scene named in the inspector; an empty name gives a failed load.
			LoadingController.LoadLevel(sceneToGoName);
		}
	}
}
