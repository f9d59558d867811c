/*
 * Spawns one block prefab for each platform position and parents every block under a single
 * container object made in Awake. When testBlocks has entries they are used in a fixed cycle.
 * Otherwise the first call uses firstBlock and each later call picks a random blockPrefabs entry.
 */
using UnityEngine;

public class BlockManager : MonoBehaviour 
{
	public static BlockManager instance;
	public GameObject firstBlock;
	public GameObject[] blockPrefabs;
	public GameObject[] testBlocks;
	
	GameObject blockContainer;
	int count = 0;
	
	void Awake()
	{
		instance = this;
		
		blockContainer = new GameObject("All Blocks");
	}
	
	bool isFirstBlock = true;
	GameObject tempBlock;
	
	internal void GenerateBlock(Vector3 pos)
	{
		if(testBlocks.Length > 0)
		{
			tempBlock = (GameObject)Instantiate(testBlocks[count],pos,Quaternion.identity);
			tempBlock.transform.parent = blockContainer.transform;	
			
			count++;
			// The index wraps so the test blocks repeat; with three entries the order is 0, 1, 2,
			// 0.
			count = count % testBlocks.Length;
		}
		else
		{
			if(isFirstBlock)
			{
				tempBlock = (GameObject)Instantiate(firstBlock,pos,Quaternion.identity);
				tempBlock.transform.parent = blockContainer.transform;
				isFirstBlock = false;
			}
			else
			{
				int blockIndex = Random.Range(0,blockPrefabs.Length);	
				tempBlock = (GameObject)Instantiate(blockPrefabs[blockIndex],pos,Quaternion.identity);
				tempBlock.transform.parent = blockContainer.transform;
			}
		}
	}
}
