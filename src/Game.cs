using UnityEngine;

public static class Game
{
	public enum GameState
	{
		Start,
		Playing,
		GameOver
	}
	
	internal static GameState gameState;
	
	// The best score starts from the one an earlier run saved.
	internal static int bestScore = PlayerPrefs.GetInt("BestScore");
	
	internal static void SaveGameSettings()
	{
		PlayerPrefs.SetInt("BestScore", bestScore);
		PlayerPrefs.Save();
	}
}
