using UnityEngine;

/// <summary>
/// Trigger handler does nothing; entering its collider has no effect.
/// </summary>
public class TargetController : MonoBehaviour {
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnTriggerEnter (Collider collider){
		
	}

}
