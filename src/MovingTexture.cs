/*
 * Scrolls the main texture horizontally by speed each physics step, wrapping the offset back to 0.
 */
using UnityEngine;

public class MovingTexture : MonoBehaviour {
	public float speed = 0.04f;
	private float offset = 0;

	void Start () {
	 
	}
	
	void FixedUpdate () {
		offset += speed;
		gameObject.renderer.material.mainTextureOffset = new Vector2(offset, 0);
		// The wrap happens only once the offset has passed 1, so 1.02 is applied for one step
		// before the reset.
		if(offset > 1){
			offset = 0;
		}
	}
}
