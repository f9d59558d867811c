/*
 * Adds rows of coins to the block on the same GameObject, reading its lane arrays after
 * BlockScript's Awake may have swapped them. Each slot that is empty or holds a barricade has a
 * 50% chance of getting a row of three pooled coins along z.
 */
using UnityEngine;

public class GenerateCoinsInBlock : MonoBehaviour 
{
	BlockScript myBlockScript;
	
	ItemType[] leftLaneItem;
	ItemType[] centerLaneItem;
	ItemType[] rightLaneItem;

	int noOfCoinInOneRow = 3;
	
	void Start () 
	{
		myBlockScript = GetComponent<BlockScript>();
		
		leftLaneItem	= myBlockScript.leftLaneItem;
		centerLaneItem	= myBlockScript.centerLaneItem;
		rightLaneItem	= myBlockScript.rightLaneItem;
		
		GenerateCoins();
	}
	
	void GenerateCoins()
	{
		// The loop bound comes from the left lane, so the other two arrays must be at least that
		// long.
		for(int i=0; i < myBlockScript.leftLaneItem.Length; i++)
		{
			if(leftLaneItem[i] == ItemType.Nothing || leftLaneItem[i] == ItemType.Barigade)
			{
				GenerateCoins(0,i);
			}
			
			if(centerLaneItem[i] == ItemType.Nothing|| centerLaneItem[i] == ItemType.Barigade)
			{
				GenerateCoins(1,i);
			}
			
			if(rightLaneItem[i] == ItemType.Nothing || rightLaneItem[i] == ItemType.Barigade)
			{
				GenerateCoins(2,i);
			}
		}
	}
	
	void GenerateCoins(int laneIndex, int positionIndex)
	{
		if(Random.value < 0.5f)
		{
			return;
		}
		
		float xPos = GameManager.instance.lanePositions[laneIndex];
		float yPos = 0;
		float zPos = 0;
		
		for(int i=0; i < noOfCoinInOneRow; i++)
		{
			// With the default values, slot 1 puts its coins at block z + 20 + 20 + 3 = 43, then
			// at 49 and 55.
			zPos = this.transform.position.z + ( positionIndex * myBlockScript.trainLength ) + myBlockScript.initialTrainGap + 3;
			zPos += i * GameManager.instance.gapBetweenCoins;
			
			GameObject temp = ObjectPoolingManager.instance.coinPool.GetObject();
			temp.transform.position = new Vector3(xPos,yPos,zPos);
			temp.SetActive(true);
		}
	}
	
}
