/*
 * Runs the linked tutorial event once, when an object tagged Player enters.
 */
using UnityEngine;

public class TutorialCollider : MonoBehaviour {
	public TutorialEvent tutorialEvent;
		
	void OnTriggerEnter (Collider other){
		if(other.tag=="Player"){
			tutorialEvent.RunEvent();
			Destroy(gameObject);
			collider.enabled=false;
		}
	}
}
