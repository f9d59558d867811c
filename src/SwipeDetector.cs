using UnityEngine;

public class SwipeDetector : MonoBehaviour 
{
	// A drag shorter than this, in pixels, is a tap.
	public float minSwipeDistance = 50.0f;
	
	Vector3 touchStartPos;
	
	void Update()
	{
		if(Input.GetMouseButtonDown(0))
		{
			touchStartPos = Input.mousePosition;
			
			if(Game.gameState == Game.GameState.Start)
			{
				GameManager.instance.StartGame();
			}
		}
		
		if(Input.GetMouseButtonUp(0) && Game.gameState == Game.GameState.Playing)
		{
			Vector3 swipe = Input.mousePosition - touchStartPos;
			
			if(Mathf.Max(Mathf.Abs(swipe.x), Mathf.Abs(swipe.y)) < minSwipeDistance)
			{
				return;
			}
			
			// The main direction of the drag decides the swipe.
			if(Mathf.Abs(swipe.x) > Mathf.Abs(swipe.y))
			{
				if(swipe.x > 0)
				{
					PlayerScript.instance.RightSwiped();
				}
				else
				{
					PlayerScript.instance.LeftSwiped();
				}
			}
			else if(swipe.y > 0)
			{
				PlayerScript.instance.UpSwiped();
			}
			else
			{
				PlayerScript.instance.DownSwiped();
			}
		}
	}
}
