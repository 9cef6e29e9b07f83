using UnityEngine;

/// <summary>
/// Has no behaviour yet; both methods are empty.
/// </summary>
public class ReadPrefs : MonoBehaviour {
	
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
