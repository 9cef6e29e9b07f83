using UnityEngine;

/// <summary>
/// Moves speed units along local x each physics step, independent of frame rate.
/// </summary>
public class Train : MonoBehaviour {
	public float speed=2.0f;
	
	// Use this for initialization
	void Start () {
		
	}
	
	void FixedUpdate () {
		transform.Translate(speed,0.0f,0.0f);
	}
}
