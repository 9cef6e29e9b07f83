/*
 * Moves the object up while the mouse is held, but never below its starting height.
 */
using UnityEngine;

public class ScrollingList : MonoBehaviour {

	// Use this for initialization
	private float startPositionY;
	
	private float dragStartY;
	
	void Start () {
		startPositionY=this.transform.position.y;
	}
	
	// Update is called once per frame
	void FixedUpdate ()
	{
		if(Input.GetMouseButtonDown(0))
		{
			dragStartY=Input.mousePosition.y;
		}
		
		if(Input.GetMouseButton(0))
		{
			// The step uses the distance from the press point, not from the last frame, so holding
			// 50 pixels above it moves the object up 0.5 units on every fixed step.
			this.transform.position=new Vector3(this.transform.position.x,this.transform.position.y-(dragStartY-Input.mousePosition.y)/100,this.transform.position.z);
		}
		
		if(startPositionY>this.transform.position.y)
		{
			this.transform.position=new Vector3(this.transform.position.x,startPositionY,this.transform.position.z);
		}
	}
}
