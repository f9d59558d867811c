/*
 * Holds tuning values that the player, block and coin scripts read, and moves the global Game
 * state between start, playing and game over. StartGame and GameIsOver each return early when the
 * game is already in their target state, so repeated calls from collisions or input do nothing
 * more. Game over silences the music, plays the death sounds and animation, saves the best score,
 * and shows the popup one second later.
 */
using UnityEngine;

public class GameManager : MonoBehaviour 
{
	public static GameManager instance;
	
	public Vector4 platformCurveAmount;
	
	public float[] lanePositions;
	
	public int powerDuration = 7;
	
	public float jumpHeight = 40.0f;
	public float gravity = 120.0f;
	public float jetPackHeight = 30.0f;
	public float playerStartSpeed = 50.0f;
	public float speedBoostDueToJetPack = 2.0f;
	public float playerLeftRightSpeed = 30.0f;
	public float gapBetweenCoins = 6.0f;
	
	
	public int numberOfUpperCoins = 0;
	
	void Awake()
	{
		instance = this;	
	}
	
	void Start () 
	{
		Game.gameState = Game.GameState.Start;
	}
	
	internal void StartGame()
	{
		if(Game.gameState == Game.GameState.Playing)
		{
			return;
		}
		Game.gameState = Game.GameState.Playing;
		GamePlayGUI.instance.OnGameStart();
	}
	
	
	public GameObject player;
	
	internal void GameIsOver()
	{
		if(Game.gameState == Game.GameState.GameOver)
		{
			return;
		}
		GameObject.Find("Main Camera").GetComponent<AudioSource>().mute = true;
		
		player.GetComponent<AudioSource>().Play();
		GameObject.Find("Game Over Sound").GetComponent<AudioSource>().Play();
		
		GameObject.Find("Santa-02").GetComponent<Animator>().SetBool("Dead", true);
		
		SoundFxManager.instance.gameMusic.Stop();
		
		Game.gameState = Game.GameState.GameOver;
		Game.bestScore = Mathf.Max(GamePlayGUI.instance.score, Game.bestScore);
		Game.SaveGameSettings();
		
		GamePlayGUI.instance.Invoke("ShowGameOverPopup",1.0f);
	}
}
