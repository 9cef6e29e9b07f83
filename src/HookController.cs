using UnityEngine;
public class HookController : MonoBehaviour {
	// Use this for initialization
	void Start () {
	}
	
	void OnCollisionEnter (Collision collision) {
	}
}
