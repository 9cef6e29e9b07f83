using UnityEngine;

public class RagdollEffects : MonoBehaviour {
	public AudioClip boneCrush;
	private Vector3 lastVelocity = new Vector3(0, 0, 0);
	private int soundDelay = 0;
	
	// Use this for initialization
	void Start () {
	
	}

	void FixedUpdate () {
		soundDelay ++;
	}
	// Update is called once per frame
	void Update () {
		// Plays when squared speed drops by more than 30 in one frame, at most once per 15 physics
		// steps.
		if (rigidbody.velocity.sqrMagnitude < lastVelocity.sqrMagnitude - 30 && soundDelay > 15) {
			GameController.PlaySound (boneCrush);
			soundDelay = 0;
		}
		lastVelocity = rigidbody.velocity;
	}
}
