/*
 * Keeps a chain of platforms ahead of the player. Start spawns minNoOfPlatform copies, one every
 * 0.1 seconds, each placed at the previous platform's child spawn point. When a platform passes
 * the camera, RePosition moves it to the end of the chain and advances the end to the platform's
 * own spawn point. It then places a new block on the platform and may add a power-up.
 */
using UnityEngine;
using System.Collections;

public class PlatformManager : MonoBehaviour 
{
	public static PlatformManager instance;

	public Vector3 startPos;

	internal Vector3 spawnPoint;
	
	public GameObject[] platform;

	public ArrayList platformArrayList;
	public int minNoOfPlatform = 4;
		
	void Awake ()
	{
		instance = this;	
	}

	void Start () 
	{
		platformArrayList = new ArrayList();
		
		spawnPoint = startPos;
		StartCoroutine(GenerateInitialPlatforms());	
	}
	int Count = 0;
	IEnumerator GenerateInitialPlatforms ()
	{
		for(int i = 0; i < minNoOfPlatform; i++)
		{
			Count++;
			GameObject temp = (GameObject)Instantiate(platform[0],spawnPoint,Quaternion.identity);
			spawnPoint = temp.transform.FindChild("Spwan Point").position;
			platformArrayList.Add(temp);
			
			BlockManager.instance.GenerateBlock(temp.transform.position);
			
			yield return new WaitForSeconds(0.1f);
		}
	}
	
	internal void RePosition(Transform temp)
	{
		temp.position = spawnPoint;
		spawnPoint = temp.FindChild("Spwan Point").position;
		
		BlockManager.instance.GenerateBlock(temp.transform.position);
		
		PowerUpGenerator.instance.GenerateRandomPower(spawnPoint);
	}
}
