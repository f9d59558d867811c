/*
 * Turns the magnet and jetpack powers on and off, each lasting powerDuration seconds through
 * Invoke. Enabling a power cancels any pending disable first, so picking up the same power again
 * restarts its timer. The flags and speed boost set on PlayerScript drive flight in
 * PlayerScript.Update. isJetPackJustTurnedOff stays true until the player next lands, which blocks
 * rolling and keeps the camera following the falling player.
 */
using UnityEngine;

public class PlayerPowerManager : MonoBehaviour 
{
	public static PlayerPowerManager instance;
	
	internal bool isMagnetEnabled;
	internal bool isJetpackEnabled;
	
	internal bool isJetPackJustTurnedOff = false;
	void Awake()
	{
		instance = this;
	}
	
	void Start () 
	{
	
	}
	
	void resetRunAnim()
	{	
		PlayerAnimationController.instance.PlayRunAnimation();
	}
	
	internal void EnableJetPack()
	{
		// Stops a pending return to the run animation so it cannot override Flying.
		PlayerAnimationController.instance.CancelInvoke("PlayRunAnimation");
		
		// Marks the player as airborne so the landing after the flight triggers PlayerScript's
		// landing reset.
		PlayerScript.instance.hasJumpedFromGround = true;
		
		PlayerScript.instance.playerFBX.animation.Play("Flying");
		
		PlayerScript.instance.speedBoostDueToJetPack = GameManager.instance.speedBoostDueToJetPack;
		
		PlayerScript.instance.jetPackObject.SetActive(true);
		
		PlayerScript.instance.isJetPackActive = 1;
		
		isJetpackEnabled = true;
		
		CancelInvoke("DisableJetPack");
		Invoke("DisableJetPack", GameManager.instance.powerDuration);

		StartCoroutine(UpperCoinsScript.instance.CreateJetpackCoins());
		
		GameObject.Find("Santa-02").GetComponent<Animator>().SetBool("Flying", true);
				
	}
	
	internal void DisableJetPack()
	{
		PlayerScript.instance.playerFBX.animation.Play("Jump");
		
		PlayerScript.instance.speedBoostDueToJetPack = 1.0f;
		
		PowerUpGenerator.instance.isPowerOnScreen = false;
		
		isJetPackJustTurnedOff = true;
		
		isJetpackEnabled = false;
			
		PlayerScript.instance.isJetPackActive = 0;
		
		PlayerScript.instance.jetPackObject.SetActive(false);
		
		GameObject.Find("Santa-02").GetComponent<Animator>().SetBool("Flying", false);
		
	}
	
	internal void EnableMagnet()
	{
		PlayerScript.instance.playerFBX.animation.Play("RunMagnet");
		
		PlayerScript.instance.magnetObject.SetActive(true);
		
		isMagnetEnabled = true;
		
		CancelInvoke("DisableMagnet");
		Invoke("DisableMagnet", GameManager.instance.powerDuration);
	}
	
	void DisableMagnet()
	{
		PowerUpGenerator.instance.isPowerOnScreen = false;
		
		PlayerScript.instance.magnetObject.SetActive(false);
		
		PlayerAnimationController.instance.OnMagnetDisable();
		
		isMagnetEnabled = false;
	}
}
