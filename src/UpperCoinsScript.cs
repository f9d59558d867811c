using UnityEngine;
using System.Collections;

public class UpperCoinsScript : MonoBehaviour 
{
	public static UpperCoinsScript instance;
	
	// The row begins this far ahead of the player, past the climb to the jetpack height.
	public float distanceAhead = 100.0f;
	
	void Awake()
	{
		instance = this;
	}
	
	/// <summary>
	/// Lays the coins of the jetpack flight from the coin pool, one a frame, at the jetpack height
	/// in the player's lane.
	/// </summary>
	internal IEnumerator CreateJetpackCoins()
	{
		float xPos = GameManager.instance.lanePositions[PlayerScript.instance.currentLane];
		float zPos = PlayerScript.instance.transform.position.z + distanceAhead;
		
		for(int i=0; i < GameManager.instance.numberOfUpperCoins; i++)
		{
			GameObject temp = ObjectPoolingManager.instance.coinPool.GetObject();
			temp.transform.position = new Vector3(xPos, GameManager.instance.jetPackHeight, zPos + i * GameManager.instance.gapBetweenCoins);
			temp.SetActive(true);
			
			yield return null;
		}
	}
}
