/*
 * Eases the camera after a target in FixedUpdate while the level runs, and narrows or widens the
 * field of view for slow mode. Following pauses when the target is at or below -11, unless a
 * CityGenerator is set and the target is still within 60 units below its current city part.
 */
using UnityEngine;

public class SmoothFollowCamera2D : MonoBehaviour {
	public Transform target;
	public float smoothTime = 0.3f;
	public float smoothTimeFov = 0.1f;
	
	private Transform thisTransform;
	private Vector3 velocity;
	private Vector3 fovVelocity;
	
	public CityGenerator cityGenerator;
	
	void Start()
	{
		thisTransform = transform;
	}
	
	void Update()
	{

	}
	
	/// <summary>
	/// FixedUpdate is called very fixed frame-rate.
	/// </summary>
	void FixedUpdate () 
	{
		
		
		if (target != null)
		{
			
			if(target.position.y > -11 || ((cityGenerator!= null && target.position.y > cityGenerator.currentCityPart.transform.position.y-60)))
			{
			
				if(GameController.levelFinished == false)
				{
					if(GameController.isSlowMode == true)
					{
							camera.fieldOfView = Mathf.SmoothDamp (camera.fieldOfView, 40, ref fovVelocity.x, smoothTimeFov);
					}
					else if(GameController.isSlowMode == false)
					{
						camera.fieldOfView = Mathf.SmoothDamp (camera.fieldOfView, 60, ref fovVelocity.x, smoothTimeFov);
					}
					
					int forwardMovement=0;
					
					// Look-ahead: outside slow mode, a horizontal speed above 9 in either
					// direction shifts the aim 9 units that way; slower targets stay centred.
					if(target.rigidbody!=null && GameController.isSlowMode == false)
					{
						if(target.rigidbody.velocity.x > 9){ forwardMovement=9; }
						if(target.rigidbody.velocity.x <-9){ forwardMovement=-9; }
					}
					
					// Define a target position above and behind the target transform
					float targetPosY = Mathf.SmoothDamp (thisTransform.position.y, target.position.y + 4,ref velocity.y, smoothTime);
					float targetPosX = Mathf.SmoothDamp (thisTransform.position.x, target.position.x + forwardMovement, ref velocity.x, smoothTime);
					float zPos=-20; 
					
					// Screens wider than 1.6 move the camera closer: 16:9 (1.78) gives -16, while
					// exactly 1.6 keeps -20. At game over, z eases toward -12 instead.
					if(((float)Screen.width / (float)Screen.height) > 1.6f)
					{
						zPos=-16;
					}
					
					if(GameController.gameState==GameController.GameState.GAME_OVER)
					{
						zPos = Mathf.SmoothDamp (thisTransform.position.z, -12, ref velocity.z, smoothTime);
					}
					
					// Smoothly move the camera towards that target position
					thisTransform.position = new Vector3(targetPosX,targetPosY,zPos);
				}
			}
		}
	}
}
