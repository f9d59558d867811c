/*
 * Once a second, destroys the parent power-up after it passes behind the camera, which lets
 * PowerUpGenerator spawn another.
 */
using UnityEngine;

public class DestroyPowerUp : MonoBehaviour 
{
	void Start()
	{
		InvokeRepeating("CheckForCameraPosition",1, 1);
	}
	
	void CheckForCameraPosition()
	{
		if(transform.position.z < Camera.main.transform.position.z)
		{
			PowerUpGenerator.instance.isPowerOnScreen = false;
			Destroy(transform.parent.gameObject);	
		}
	}
}
