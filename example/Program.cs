// The start: the engine's part. It loads the gameplay level, then reads commands, one a line, runs
// frames of 1/60 s and prints what the screen shows after each.
using System;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		// Loads level 1 through GameLevel's own loader. This loader then replaces it for later
		// loads: it rebuilds level 1 and ends the program on any level Build does not have.
		GameLevel.Load();
		Application.loader = level =>
		{
			if(GameLevel.Build(level) < 0)
			{
				Console.WriteLine("Level \"" + level + "\" is not in this project; the program ends.");
				Environment.Exit(0);
			}
			return 1;
		};
		// One frame gives the level's scripts their Start before the first status line.
		GameLevel.Frames(1);
		Status();
		string line;
		while((line = Console.ReadLine()) != null)
		{
			// "wait 5" gives words[1] = "5", and int.Parse throws on text that is not a number. An
			// empty line gives words[0] = "" and reaches default.
			string[] words = line.Trim().Split(' ');
			switch(words[0])
			{
			case "tap":
				GameLevel.Pointer(0, 0);
				break;
			case "left":
				GameLevel.Pointer(-200, 0);
				break;
			case "right":
				GameLevel.Pointer(200, 0);
				break;
			case "up":
				GameLevel.Pointer(0, 200);
				break;
			case "down":
				GameLevel.Pointer(0, -200);
				break;
			case "wait":
				GameLevel.Frames(words.Length > 1 ? int.Parse(words[1]) : 1);
				break;
			case "pause":
				GamePlayGUI.instance.PauseGame();
				GameLevel.Frames(1);
				break;
			case "restart":
				GamePlayGUI.instance.RestartButtonClicked();
				GameLevel.Frames(2);
				break;
			case "menu":
				GamePlayGUI.instance.MainMenuButtonClicked();
				GameLevel.Frames(1);
				break;
			default:
				Console.WriteLine("Commands: tap, left, right, up, down, wait N, pause, restart, menu");
				// An unknown command skips the status line.
				continue;
			}
			Status();
		}
	}

	/// <summary>
	/// Needs a built level, since it reads both instances. The score shows "-" while its text
	/// object is hidden.
	/// </summary>
	static void Status()
	{
		GamePlayGUI gui = GamePlayGUI.instance;
		PlayerScript player = PlayerScript.instance;
		Console.WriteLine(string.Format("{0} | score {1} | coins {2} |{3}{4}{5} | lane {6} at {7} | {8} | magnet {9} | jetpack {10} | time scale {11} | best {12}",
			Game.gameState, gui.scoreText.gameObject.activeSelf ? gui.scoreText.text : "-", gui.coinText.text,
			gui.tapToStart.activeSelf ? " [tap to start]" : "", gui.PausePanel.activeSelf ? " [paused]" : "", gui.gameOverScreenPrefab.activeSelf ? " [game over]" : "",
			player.currentLane, player.transform.position, player.playerFBX.animation.clip,
			player.magnetObject.activeSelf ? "on" : "off", player.jetPackObject.activeSelf ? "on" : "off", Time.timeScale, Game.bestScore));
	}
}
