/*
 * A mine that explodes when a player or ragdoll enters its trigger, playing a sound, spawning an
 * explosion and then removing itself. If isSurvivor is set, Start drops it onto a Block-tagged
 * surface found within 90 units below, or destroys it if none is found.
 */
using UnityEngine;

public class Mine : MonoBehaviour {
	public GameObject explosion; 
	public AudioClip explodeSound;
	public bool isSurvivor = false;
	void Start () {
		if(isSurvivor == true){
			var down = transform.TransformDirection (Vector3.down);
			RaycastHit hit;
			bool hitSomething = Physics.Raycast (transform.position,down, out hit, 90);
			if (hitSomething && hit.collider.tag == "Block") {
				transform.position = hit.point + new Vector3 (0, 0, 0);
			} else {
				Destroy(this.gameObject);		
			}
		}
	}
	
	void OnTriggerEnter (Collider other) {
		if (other.tag == "Player") {
			GameController.PlaySound (explodeSound);
			Instantiate(explosion, transform.position, transform.rotation);
			// The runner's own death handling gets the mine position.
			other.GetComponent<RunnerController>().DieByMine(transform.position);
			Destroy(this.gameObject);
		}
		if (other.tag == "Ragdoll") {
			GameController.PlaySound (explodeSound);
			Instantiate(explosion, transform.position, transform.rotation);
			foreach (Rigidbody rb in other.GetComponentsInChildren<Rigidbody> ()){
				// Each child rigidbody is pushed with force 3270 from this point, with a radius of
				// 15.
				rb.AddExplosionForce(3270.0f, transform.position, 15);
			}
			Destroy(this.gameObject);
		}
		
	}
}
