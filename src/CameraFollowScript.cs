/*
 * Keeps the camera a fixed z distance from the target while easing its x toward the target. Height
 * follows the target directly while the player is grounded, using the jetpack or just off it.
 * Otherwise it follows PlayerScript's stored baseHeight, so an ordinary jump does not lift the
 * camera.
 */
using UnityEngine;

public class CameraFollowScript : MonoBehaviour 
{
	public Transform target;
	private float distance;
	private float height;
	
	private float currentHeight;
	private float currentXPos;
	
	private float currentBaseHeight;
	public float baseHeight;
	
	[AddComponentMenu("Camera-Control/Smooth Follow")]
	public float horizontalSpeed = 2.0f;

	void Awake ()
	{
		height = transform.position.y;
		distance = transform.position.z -target.position.z;
		
		currentHeight = height;
	}
	
	void LateUpdate ()
	{
		if (!target)
			return;
		
	    currentXPos = Mathf.Lerp(currentXPos,target.position.x, horizontalSpeed * Time.deltaTime);

		baseHeight = PlayerScript.instance.baseHeight;
		if(PlayerScript.instance.controller.isGrounded || PlayerPowerManager.instance.isJetpackEnabled)
		{
			baseHeight = target.transform.position.y;
		}
		
		if(PlayerPowerManager.instance.isJetPackJustTurnedOff)
		{
			baseHeight = target.transform.position.y;
		}
		
		// Height changes by at most 50 units per second, which smooths landings and jetpack
		// climbs.
		currentBaseHeight = Mathf.MoveTowards(currentBaseHeight,baseHeight,50*Time.deltaTime);

	    transform.position = new Vector3 ( currentXPos , (currentHeight + currentBaseHeight ), target.position.z + distance );
	}
}
