using UnityEngine;

/// <summary>
/// Unparents children at start so they persist apart from this object.
/// </summary>
public class DisperseOnLoad : MonoBehaviour {
	// Use this for initialization
	void Start () {
		transform.DetachChildren();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

}
