/*
 * A collectible whose pickup is remembered in PlayerPrefs under prefName: a stored 1 hides it when
 * the scene starts, and touching it as the player stores 1, hides it, plays a sound and spawns
 * particles.
 */
using UnityEngine;

public class EasterEgg : MonoBehaviour {
	public string prefName = string.Empty;
	public GameObject particle;
	public AudioClip pickupSound;
	private bool isDead = false;
	// Use this for initialization
	void Start () {
		if(PlayerPrefs.GetInt(prefName,0) == 1){
			gameObject.SetActiveRecursively(false);
		}
	}
	
	void OnTriggerEnter(Collider other){
		// isDead keeps a second trigger call from repeating the pickup.
		if(isDead == false && other.tag == "Player"){
			isDead = true;
			PlayerPrefs.SetInt(prefName,1);
			gameObject.SetActiveRecursively(false);
			GameController.PlaySound(pickupSound);
			Instantiate(particle, transform.position, transform.rotation);
		}
	}
}
