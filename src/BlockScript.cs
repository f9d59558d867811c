/*
 * Lays out one block's obstacles from three per-lane ItemType arrays, with one array slot per
 * train-length segment along z. Awake may swap the left and right arrays. Start then walks each
 * lane, takes trains, slant trains and barricades from the ObjectPoolingManager pools, and places
 * them relative to the block's position. GenerateCoinsInBlock reads the same arrays to put coins
 * where no train stands.
 */
using UnityEngine;

public class BlockScript : MonoBehaviour 
{
	public static BlockScript instance;
	
	/// <summary>
	/// These are the offset of slot 0 from the block origin and the spacing between slots. For slot
	/// 2 the z offset is 20 + 2 * 20 = 60, and GenerateCoinsInBlock uses both values too.
	/// </summary>
	internal float initialTrainGap = 20.0f;
	internal float trainLength = 20.0f;
	
	public ItemType[] leftLaneItem;
	public ItemType[] centerLaneItem;
	public ItemType[] rightLaneItem;
	/// <summary>
	/// Holds the colour chosen for the current run of consecutive Train slots, so one run shares
	/// one colour; empty means no colour has been chosen yet.
	/// </summary>
	string currentTrainType = string.Empty;

	void Awake()
	{
		instance = this;
		// The swap comes before any Start, so the coins of GenerateCoinsInBlock follow it.
		SwapLanes();
	}
	
	void Start () 
	{
		PopulateBlocks();
	}

	void SwapLanes()
	{
		// A 50% chance mirrors the layout by exchanging the left and right arrays; the center
		// array never moves.
		float random = Random.value;
		if(random < 0.5f)
		{
			ItemType[] temp = leftLaneItem;
			leftLaneItem = rightLaneItem;
			rightLaneItem = temp;
		}
	}
	
	internal void PopulateBlocks()
	{
		PopulateAColumn(leftLaneItem,0);
		
		PopulateAColumn(centerLaneItem,1);
		
		PopulateAColumn(rightLaneItem,2);
	}
	
	/// <summary>
	/// Creates the Trains, Barigades and Slant Trains.
	/// </summary>
	/// <param name="data">Items data.</param>
	/// <param name="lanePos">Lane pos. left,center,right</param>
	private void PopulateAColumn(ItemType[] data, int lanePos)
	{
		// Reset for each lane, so a run of trains never carries its colour over from the previous
		// lane.
		currentTrainType = string.Empty;
		
		for(int i=0; i < data.Length; i++)
		{
			// Any non-train slot ends the current run, so the next train picks a fresh colour.
			if(data[i] != ItemType.Train)
			{
				currentTrainType = string.Empty;	
			}
			
			if(data[i] == ItemType.Nothing)
			{
				continue;
			}
			else if(data[i] == ItemType.Train)
			{
				CreateTrain(i,lanePos);
			}
			else if(data[i] == ItemType.SlantTrain)
			{
				CreateSlantTrain(i,lanePos);
			}
			else if(data[i] == ItemType.Barigade)
			{
				CreateBarigade(i,lanePos);
			}
		}
	}
	
	void CreateTrain(int i,int lanePos)
	{
		float xPos = GameManager.instance.lanePositions[lanePos];
		float yPos = 0;
		
		float zPos = initialTrainGap + i * trainLength;

		Vector3 pos = new Vector3(xPos,yPos,zPos) + transform.position;
		
		GameObject temp;
		
		if(currentTrainType == string.Empty)
		{
			// The int overload of Random.Range excludes its upper bound, so this yields 0 or 1.
			int trainIndex = Random.Range(0,2);
			
			if(trainIndex == 0)
			{
				temp = ObjectPoolingManager.instance.redTrainPool.GetObject();
				currentTrainType = "Red";
			}
			else
			{
				temp = ObjectPoolingManager.instance.greenTrainPool.GetObject();
				currentTrainType = "Green";
			}
		}
		else
		{
			if(currentTrainType == "Red")
			{
				temp = ObjectPoolingManager.instance.redTrainPool.GetObject();
			}
			else if(currentTrainType == "Green")
			{
				temp = ObjectPoolingManager.instance.greenTrainPool.GetObject();
			}
			else
			{
				temp = ObjectPoolingManager.instance.greenTrainPool.GetObject();
			}
		}
		
		temp.transform.position = pos;
		temp.SetActive(true);
	}
	
	void CreateSlantTrain(int i,int lanePos)
	{
		float xPos = GameManager.instance.lanePositions[lanePos];
		float yPos = 0;
		
		float zPos = initialTrainGap + i * trainLength;

		Vector3 pos = new Vector3(xPos,yPos,zPos) + transform.position;
		
		GameObject temp = ObjectPoolingManager.instance.slantTrainPool.GetObject();
		
		temp.transform.position = pos;
		temp.SetActive(true);
	}
	
	void CreateBarigade(int i,int lanePos)
	{
		float xPos = GameManager.instance.lanePositions[lanePos];
		float yPos = 0;
		
		float zPos = initialTrainGap + i * trainLength;

		Vector3 pos = new Vector3(xPos,yPos,zPos) + transform.position;
		
		GameObject temp;
		
		if(Random.value < 0.5f)
		{
			temp = ObjectPoolingManager.instance.smallBarigadePool.GetObject();
		}
		else
		{
			temp = ObjectPoolingManager.instance.largeBarigadePool.GetObject();
		}
		
		temp.transform.position = pos;
		temp.SetActive(true);
	}
}
