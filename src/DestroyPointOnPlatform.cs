/*
 * Once a second, asks PlatformManager to move the parent platform ahead after it passes behind the
 * main camera.
 */
using UnityEngine;

public class DestroyPointOnPlatform : MonoBehaviour 
{
	void Start()
	{
		InvokeRepeating("CheckForCameraPosition",1, 1);
	}
	
	void CheckForCameraPosition()
	{
		if(transform.position.z < Camera.main.transform.position.z)
		{
			PlatformManager.instance.RePosition(transform.parent);
		}
	}
}
