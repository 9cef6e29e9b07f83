/*
 * Opens a linked door the first time the player enters this trigger, then turns off its own
 * collider, plays a sound and runs the button's press animation.
 */
using UnityEngine;

public class DoorButton : MonoBehaviour {
	public DoorOpenable doorConnected;
	private Animation animationChild;
	public AudioClip openSound;
	private bool wasActivated = false;
	// Use this for initialization
	void Start () {
		animationChild = gameObject.GetComponentInChildren<Animation>();
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnTriggerEnter(Collider other){
		if(other.tag == "Player" && !wasActivated){
			// doorConnected is optional; with none set, only the button's own effects run.
			if(doorConnected!=null){
				doorConnected.OpenDoor();
			}
			collider.enabled = false;
			GameController.PlaySound(openSound);
			animationChild.Play("ButtonActive");
			wasActivated = true;
		}
	}
}
