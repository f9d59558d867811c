/*
 * Acts on the tag of each trigger the player enters. Obstacles end the game unless the jetpack is
 * on, and large barricades are also passed while rolling. Power pickups are enabled and destroyed,
 * and coins are counted, sounded and hidden for pool reuse.
 */
using UnityEngine;

public class PlayerCollisionDetector : MonoBehaviour 
{
	public ParticleEmitter coinPfx;
	
	void OnTriggerEnter(Collider other)
	{
		switch(other.tag)
		{
		case "Side Collider":
			// Hitting a side wall reverts the lane change and sends the player back toward the
			// lane they came from.
			PlayerScript.instance.currentLane = PlayerScript.instance.previousLane;
			break;
			
		case "SmallBarigade":
			if(!PlayerPowerManager.instance.isJetpackEnabled)
			{
				GameManager.instance.GameIsOver();		
				
				PlayerScript.instance.playerFBX.animation.Play("DeathOne");
			}
			break;
			
		case "LargeBarigade":
			if(!PlayerPowerManager.instance.isJetpackEnabled && !PlayerScript.instance.isRolling)
			{
				GameManager.instance.GameIsOver();	
				
				PlayerScript.instance.playerFBX.animation.Play("DeathTwo");
			}
			break;
		
		case "Train":
			if(!PlayerPowerManager.instance.isJetpackEnabled)
			{
				GameManager.instance.GameIsOver();		
				
				PlayerScript.instance.playerFBX.animation.Play("DeathTwo");
			}
			break;
			
 		case "MagnetPower":
			PlayerPowerManager.instance.EnableMagnet();
			Destroy(other.gameObject);
			break;
			
		case "JatPackPower":
			PlayerPowerManager.instance.EnableJetPack();
			Destroy(other.gameObject);
			break;
			
		case "Coin":
			GamePlayGUI.instance.OnCoinCollected();
			
			SoundFxManager.instance.coinCollectSound.Play();
			
			coinPfx.emit = true;
			// The very short emit window gives a single burst of coin particles.
			Invoke("StopCoinPfxEmition",0.005f);
			
			other.gameObject.SetActive(false);
			break;
		}
	}
	
	void StopCoinPfxEmition()
	{
		coinPfx.emit = false;	
	}
}
