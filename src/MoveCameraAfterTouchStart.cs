/*
 * On a left click whose ray from touchCamera hits this object's collider, slides alpha from its
 * pose at that moment to beta's pose over duration seconds, shaped by slideCurve, then disables
 * itself so the slide runs once.
 */
using UnityEngine;

public class MoveCameraAfterTouchStart : MonoBehaviour
{
	public float duration = 0.5f;
	public AnimationCurve slideCurve;
	 
	Vector3 startPosition;
	Quaternion startRotation;
	float? startedAt;
	
	public Camera touchCamera;
	
	public Transform alpha;
	public Transform beta;
	 
	void Update()
	{
		if(Input.GetMouseButtonDown(0) && !startedAt.HasValue) {
			Ray ray = touchCamera.ScreenPointToRay(Input.mousePosition);
			
			RaycastHit rayCastHit;
			
			if(collider.Raycast(ray, out rayCastHit, 100))
			{
				startPosition= alpha.position;
				startRotation = alpha.rotation;
				
				startedAt = Time.time;
			}
		}
	
		if(startedAt.HasValue)
		{
			float currentLifetime = Time.time - startedAt.Value;
		
			// Example: with duration 0.5, 0.25 s after the click gives normalizedTime 0.5; beta is
			// read each frame, so a moving target is followed.
			float normalizedTime = currentLifetime / duration;
		
			float t = slideCurve.Evaluate(normalizedTime);
			 
			Vector3 new_position= Vector3.Lerp(startPosition, beta.position, t);
			Quaternion newRotation = Quaternion.Lerp(startRotation, beta.rotation, t);
			
			alpha.position= new_position;
			alpha.rotation = newRotation;
		 
			if(normalizedTime > 1.0f)
			{
				startedAt = null;
				enabled = false;
			}
		}
	}
}
