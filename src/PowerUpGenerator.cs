/*
 * Spawns a random power-up in a random lane at the given point unless one is already flagged on
 * screen. A power-up passing the camera or a power ending clears the flag.
 */
using UnityEngine;

public class PowerUpGenerator : MonoBehaviour 
{
	public static PowerUpGenerator instance;
	
	public GameObject[] powerUps;
	
	internal bool isPowerOnScreen;
	
	void Awake()
	{
		instance = this;
	}
	
	internal void GenerateRandomPower(Vector3 pos)
	{
		if(isPowerOnScreen)
		return;
		
		isPowerOnScreen = true;
		
		pos.x = GameManager.instance.lanePositions[Random.Range(0,3)];
		
		Instantiate(powerUps[Random.Range(0,powerUps.Length)],pos,Quaternion.identity);
	}
}
