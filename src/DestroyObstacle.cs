/*
 * Once a second while enabled, hides the parent after it passes behind the main camera in z, which
 * frees it for reuse by its pool.
 */
using UnityEngine;

public class DestroyObstacle : MonoBehaviour 
{

	void OnEnable()
	{
		InvokeRepeating("CheckForCameraPosition",1,1);
	}
	
	void OnDisable()
	{
		CancelInvoke("CheckForCameraPosition");
	}
	
	void CheckForCameraPosition()
	{
		if(transform.position.z < Camera.main.transform.position.z)
		{
			transform.parent.gameObject.SetActive(false);	
		}
	}
}
