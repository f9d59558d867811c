/*
 * Drives the in-game HUD and menus. Score is redrawn every frame from the player's z, and the coin
 * count rises as PlayerCollisionDetector reports pickups. Pausing toggles Time.timeScale between 0
 * and 1 and shows the pause panel, while restart and main menu load scenes by index or name.
 * GameManager calls OnGameStart and, after a delay, ShowGameOverPopup.
 */
using GssAdSdk;
using UnityEngine;

public class GamePlayGUI : MonoBehaviour 
{
	public static GamePlayGUI instance;
	internal int score;
	public int coinsCollected = 0;
	public GameObject gameOverScreenPrefab;
	public GameObject pausePrefab;
	public GameObject pauseButton;
	public GameObject ScorePanel;
	public GameObject CoinsPanel;
	public GameObject PausePanel;
	public GameObject PauseScore;
	public GameObject SantaAnim;
	public GameObject Player;
	public GameObject background;
	public TextMesh scoreText;
	public TextMesh coinText;
	public GameObject tapToStart;
	
	
	void Awake() 
	{
		instance = this;	
	}
	
	void Start()
	{
		TenlogixAds.logScreen("Game Play");
		
		// Time.timeScale persists across scene loads, so a reload made while paused would start
		// frozen without this reset.
		Time.timeScale = 1.0f;
		
		scoreText.text = "0";	
		coinText.text = "0";
	}
	
	internal void OnCoinCollected()
	{
		coinsCollected++;
		coinText.text = coinsCollected.ToString();
	}
	
	void Update()
	{
		// At z = 150.7 the score is (int)148.7 = 148, and any z below 2 gives 0.
		score = (int)(PlayerScript.instance.transform.position.z - 2);
		
		score = Mathf.Max(0,score);
		
		scoreText.text = score.ToString();
	}
	
	internal void OnGameStart()
	{
		scoreText.gameObject.SetActive(true);
		tapToStart.gameObject.SetActive(false);
	}

	public void MainMenuButtonClicked()
    {
		Application.LoadLevel("Main Menu");
    }
	
	public void RestartButtonClicked()
    {
		print("Restart");
		GameObject.Find("Button Tap Sound").GetComponent<AudioSource>().Play();
		Application.LoadLevel ( Application.loadedLevel );
		
    }
	
	
	internal void ShowGameOverPopup()
	{
		TenlogixAds.getInterestitial("GamePlay");
		
		pauseButton.SetActive(false);
		background.SetActive(true);
		
		PausePanel.SetActive(false);
		gameOverScreenPrefab.SetActive(true);
		
	}
	
	public void PauseGame()
	{
		GameObject.Find("Button Tap Sound").GetComponent<AudioSource>().Play();
		
		if(Time.timeScale == 0.0f)
		{
			PausePanel.SetActive(false);
			
			Time.timeScale = 1.0f;	
		}
		else if(Time.timeScale == 1.0f)
		{
			TenlogixAds.getInterestitial("MainMenu");
			Debug.Log("ShowAdMob");
			
			PausePanel.SetActive(true);
			
			Time.timeScale = 0.0f;
		}
	}
}
