/*
 * Returns the player's legacy animation to running, using the magnet run while the magnet is on.
 * Swipe and power code schedule PlayRunAnimation with Invoke, and it clears isRolling before it
 * checks the game state.
 */
using UnityEngine;

public class PlayerAnimationController : MonoBehaviour 
{	
	public static PlayerAnimationController instance;
	
	void Awake()
	{
		instance = this;
	}
	
	void Start () 
	{
	
	}


	public void PlayRunAnimation()
	{
		PlayerScript.instance.isRolling = false;
		
		if(Game.gameState != Game.GameState.Playing)
		{
			return;
		}
		if(PlayerPowerManager.instance.isMagnetEnabled)
		{
			animation.Play("RunMagnet");
		}
		else
		{
			animation.Play("Run");
		}
	}
	
	internal void OnMagnetDisable()
	{
		if(Game.gameState != Game.GameState.Playing)
		{
			return;
		}
		
		if(animation.IsPlaying("Flying"))
		{
			return;
		}
		
		animation.Play("Run");
	}
	
}
