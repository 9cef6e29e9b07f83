/*
 * Drops the block when the player passes under it: a downward ray finds the player within 15
 * units, switches the rigidbody to gravity-driven motion and, only on the first detection, plays a
 * crack sound and spawns particles.
 */
using UnityEngine;

public class DropBlock : MonoBehaviour {
	public GameObject particle;
	public AudioClip crackSound;
	private bool wasActivated = false;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// Down is taken in the block's local frame, so a rotated block casts along its own down
		// axis.
		Vector3 direction = transform.TransformDirection(Vector3.down);
		RaycastHit hit;
    	bool touched = Physics.Raycast (transform.position, direction, out hit, 15);
		RaycastHit hit2;
    	bool hitted = Physics.Raycast (transform.position, direction, out hit2, 2);
		
		if(touched && hit.collider.tag == "Player"){
			rigidbody.isKinematic = false;
			rigidbody.useGravity = true;
			if(!wasActivated){
				GameController.PlaySound(crackSound);
				Instantiate(particle, transform.position, transform.rotation);
			}
			wasActivated = true;
		}
		
		if(hitted && hit.collider.tag == "Block"){
			rigidbody.isKinematic = true;
		}
	}
}
