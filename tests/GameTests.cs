using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test loads the example's gameplay level and plays it frame by frame, with the pointer and the
// buttons as the example gives them.
public class GameTests
{
	static PlayerScript Player
	{
		get { return PlayerScript.instance; }
	}

	// Loads the level, with the track fixed to the given blocks when there are any, and runs the first
	// frame of play.
	static void Load(params GameObject[] blocks)
	{
		GameLevel.Load();
		BlockManager.instance.testBlocks = blocks;
		GameLevel.Frames(1);
	}

	static void Tap()
	{
		GameLevel.Pointer(0, 0);
	}

	[Fact]
	public void TapStartsTheRunAndTheScoreGrowsWithTheDistance()
	{
		Load();
		Assert.Equal(Game.GameState.Start, Game.gameState);
		Assert.False(GamePlayGUI.instance.scoreText.gameObject.activeSelf);
		Tap();
		Assert.Equal(Game.GameState.Playing, Game.gameState);
		Assert.False(GamePlayGUI.instance.tapToStart.activeSelf);
		Assert.True(GamePlayGUI.instance.scoreText.gameObject.activeSelf);
		GameLevel.Frames(60);
		int score = int.Parse(GamePlayGUI.instance.scoreText.text);
		Assert.Equal((int)Player.transform.position.z - 2, score);
		Assert.True(score > 40);
		Tap();
		Assert.Equal(Game.GameState.Playing, Game.gameState);
		Assert.Equal(1, Player.currentLane);
	}
}
