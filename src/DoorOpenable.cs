/*
 * Plays the door's opening animation on a child Animation and spawns a dust effect at the door's
 * pose; Start must run before OpenDoor is called.
 */
using UnityEngine;

public class DoorOpenable : MonoBehaviour {
	private Animation animationChild;
	public GameObject dustParticle;
	
	// Use this for initialization
	void Start () {
		animationChild = gameObject.GetComponentInChildren<Animation>();
	}
	
	public void OpenDoor(){
		animationChild.Play("DoorOpen");
		Instantiate(dustParticle, transform.position, transform.rotation);
	}
}
