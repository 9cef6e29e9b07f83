/*
 * Turns a block into a falling rigidbody eight fixed steps after the player enters its trigger,
 * playing a sound and spawning particles once, and destroys it after 101 steps.
 */
using UnityEngine;

public class GravityEnabler : MonoBehaviour {
	public GameObject particle;
	public AudioClip crackSound;
	private bool startCount = false;
	private int counter = 0;
	
	// Use this for initialization
	void Start () {
	}
	
	void FixedUpdate(){
		if(startCount){
			counter++;
			if(counter>7){
				if(rigidbody.useGravity == false){
					GameController.PlaySound(crackSound);
					Instantiate(particle, transform.position, transform.rotation);
				}
				rigidbody.useGravity = true;
				rigidbody.isKinematic = false;
			}
			if(counter > 100){
				Destroy(gameObject);
			}
		}
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.tag == "Player"){
			 // Later entries do not reset the counter.
			 startCount = true;
		}
	}
}
