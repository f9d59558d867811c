/*
 * Xunit tests that drive the game's gameplay level through the GameLevel harness, checking
 * behaviour only through singletons and static state such as PlayerScript.instance,
 * ObjectPoolingManager.instance, GameManager.instance, GamePlayGUI.instance and Game. A test calls
 * Load first, then feeds input through Tap and Swipe, advances play with GameLevel.Frames, and
 * asserts on positions, pools, text and state. Helpers such as Items, Lay and Coins read or place
 * pooled objects directly, so a test can set up items without a block generating them. The tests
 * share static state (Game.bestScore, Time.timeScale, Console output, Application.loader), so the
 * assembly attribute turns off parallel test runs.
 */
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

	static ObjectPoolingManager Pools
	{
		get { return ObjectPoolingManager.instance; }
	}

	// Loads the level, with the track fixed to the given blocks when there are any, and runs the first
	// frame of play.
	static void Load(params GameObject[] blocks)
	{
		// Setting testBlocks after GameLevel.Load and before the first frame means the freshly
		// loaded BlockManager holds them when play starts; with no arguments, params gives an
		// empty array.
		GameLevel.Load();
		BlockManager.instance.testBlocks = blocks;
		GameLevel.Frames(1);
	}

	static GameObject Empty()
	{
		return GameLevel.Block("Empty", "", "", "");
	}

	static void Tap()
	{
		GameLevel.Pointer(0, 0);
	}

	static void Swipe(float dx, float dy)
	{
		// Scales a unit direction by 200 pointer units: in these tests a negative dx moves a lane
		// left, a positive dy jumps and a negative dy rolls.
		GameLevel.Pointer(dx * 200, dy * 200);
	}

	static string Clip()
	{
		// Name of the animation clip on the player's model, used to tell running, rolling, magnet
		// and death states apart.
		return Player.playerFBX.animation.clip;
	}

	static StringWriter Capture()
	{
		StringWriter output = new StringWriter();
		// Redirects Console output into the returned writer, so a test can look for lines the game
		// prints.
		Console.SetOut(output);
		return output;
	}

	static Transform[] Blocks()
	{
		// Children of "All Blocks" in order; the tests treat index 0 as the block at the front of
		// the track.
		return GameObject.Find("All Blocks").transform.children.ToArray();
	}

	// What a pool has out on the track along the block or platform at from.
	static Vector3[] Items(ObjectPooling pool, Transform from)
	{
		// Only active objects count, and only those with from.z ≤ z < from.z + platformLength; a
		// platform at z 100 takes items from 100 up to, but not including, 100 + platformLength.
		return pool.objectArrayList.Cast<GameObject>().Where(o => o.activeSelf).Select(o => o.transform.position)
			.Where(p => p.z >= from.position.z && p.z < from.position.z + GameLevel.platformLength).ToArray();
	}

	static GameObject[] PowerUps()
	{
		// Power-ups are recognised only by a name ending in " Power", over every object the engine
		// holds.
		return Engine.objects.Where(o => o.name.EndsWith(" Power")).ToArray();
	}

	static void PowerUp(int index, float z)
	{
		// Placed in the centre lane; in these tests index 0 is the magnet and index 1 the jetpack.
		GameObject.Instantiate(PowerUpGenerator.instance.powerUps[index], new Vector3(0, 0, z), Quaternion.identity);
	}

	// Puts an object from the pool on the track, as the blocks do.
	static GameObject Lay(ObjectPooling pool, float x, float z)
	{
		GameObject item = pool.GetObject();
		item.transform.position = new Vector3(x, 0, z);
		// The object is positioned before it is activated.
		item.SetActive(true);
		return item;
	}

	// Three coins in a row in the lane at x, from z on.
	static GameObject[] Coins(float x, float z)
	{
		// With a gap of g, Coins(0, 20) lays coins at z 20, 20 + g and 20 + 2g.
		return Enumerable.Range(0, 3).Select(i => Lay(Pools.coinPool, x, z + i * GameManager.instance.gapBetweenCoins)).ToArray();
	}

	[Fact]
	public void PlatformsStandEndToEndEachWithABlockAndTestBlocksCycle()
	{
		Load();
		GameLevel.Frames(30);
		PlatformManager platforms = PlatformManager.instance;
		Transform[] blocks = Blocks();
		Assert.Equal(platforms.minNoOfPlatform, platforms.platformArrayList.Count);
		// One block per platform: both counts equal the minimum platform count.
		Assert.Equal(platforms.minNoOfPlatform, blocks.Length);
		Assert.Equal("First Block", blocks[0].gameObject.name);
		Vector3 next = platforms.startPos;
		for(int i = 0; i < blocks.Length; i++)
		{
			Transform platform = ((GameObject)platforms.platformArrayList[i]).transform;
			Assert.Equal(next, platform.position);
			Assert.Equal(next, blocks[i].position);
			// Each following platform and block must start at this platform's "Spwan Point" child.
			next = platform.FindChild("Spwan Point").position;
		}
		// Loading again starts a fresh level; with test blocks set, even the front block comes
		// from them, repeating A, B in order.
		Load(GameLevel.Block("A", "", "", ""), GameLevel.Block("B", "", "", ""));
		GameLevel.Frames(30);
		Assert.Equal(new[] { "A", "B", "A", "B" }, Blocks().Select(block => block.gameObject.name));
	}

	[Fact]
	public void BlockItemsComeFromThePoolsIntoTheirSlotsAndLanes()
	{
		Load(GameLevel.Block("Test", "TTT.", "...B", "S..."));
		GameLevel.Frames(30);
		foreach(Transform block in Blocks())
		{
			BlockScript script = block.GetComponent<BlockScript>();
			// A block's first slot starts initialTrainGap past the block's own z, and each slot is
			// trainLength long.
			float z = block.position.z + script.initialTrainGap;
			Vector3[] red = Items(Pools.redTrainPool, block), trains = red.Length > 0 ? red : Items(Pools.greenTrainPool, block);
			// One colour for the run: all three trains come from the one pool.
			Assert.Equal(3, trains.Length);
			float side = trains[0].x;
			// Lane strings map to slots in order: the first string's trains fill slots 0 to 2 in
			// an outer lane at x = 6 or x = -6.
			Assert.Equal(6, Math.Abs(side));
			Assert.Equal(new[] { z, z + script.trainLength, z + 2 * script.trainLength }, trains.Select(t => t.z));
			Assert.All(trains, t => Assert.Equal(side, t.x));
			// The centre string's B gives exactly one barigade, from either pool, in slot 3 at x
			// 0.
			Assert.Equal(new Vector3(0, 0, z + 3 * script.trainLength), Items(Pools.smallBarigadePool, block).Concat(Items(Pools.largeBarigadePool, block)).Single());
			// The third string's S gives one slant train in slot 0 in the outer lane opposite the
			// trains.
			Assert.Equal(new Vector3(-side, 0, z), Items(Pools.slantTrainPool, block).Single());
		}
	}

	[Fact]
	public void CoinsStandInRowsOfThreeOnlyInFreeAndBarigadeSlots()
	{
		// The coins follow the lanes as swapped, also where the coin script starts before the block's.
		GameObject coinsFirst = new GameObject("Coins First");
		// The coin component is added before BlockScript, so its start runs first.
		coinsFirst.AddComponent<GenerateCoinsInBlock>();
		BlockScript trains = coinsFirst.AddComponent<BlockScript>();
		trains.leftLaneItem = Enumerable.Repeat(ItemType.Train, 4).ToArray();
		trains.centerLaneItem = trains.rightLaneItem = new ItemType[4];
		int rows = 0;
		foreach(GameObject test in new[] { GameLevel.Block("Test", "T.B.", "S..B", "..TT"), Engine.Prefab(coinsFirst) })
		{
			Load(test);
			PlatformManager.instance.minNoOfPlatform = 20;
			GameLevel.Frames(130);
			float gap = GameManager.instance.gapBetweenCoins;
			foreach(Transform block in Blocks())
			{
				BlockScript script = block.GetComponent<BlockScript>();
				ItemType[][] lanes = { script.leftLaneItem, script.centerLaneItem, script.rightLaneItem };
				// Groups coins by lane x and slot index; with initialTrainGap 10 and trainLength
				// 30, a coin 47 units past the block's z falls in slot (int)(37 / 30) = 1.
				foreach(IGrouping<(float, int), Vector3> row in Items(Pools.coinPool, block).GroupBy(c => (c.x, (int)((c.z - block.position.z - script.initialTrainGap) / script.trainLength))))
				{
					// Finds the lane by exact match of the coin's x in lanePositions.
					ItemType item = lanes[Array.IndexOf(GameManager.instance.lanePositions, row.Key.Item1)][row.Key.Item2];
					Assert.True(item == ItemType.Nothing || item == ItemType.Barigade);
					// A row starts 3 units into its slot, and its three coins are one gap apart.
					float start = block.position.z + script.initialTrainGap + row.Key.Item2 * script.trainLength + 3;
					Assert.Equal(new[] { start, start + gap, start + 2 * gap }, row.Select(c => c.z));
					rows++;
				}
			}
		}
		// Guards against the loops passing with no row checked.
		Assert.True(rows > 0);
	}

	[Fact]
	public void PlatformsObstaclesAndPowerUpsBehindTheCameraAreRecycled()
	{
		Load(GameLevel.Block("Test", "S...", "....", "...."));
		Tap();
		GameLevel.Frames(210);
		Transform first = ((GameObject)PlatformManager.instance.platformArrayList[0]).transform;
		// After 210 frames the front platform has been moved on to z 390, behind the last block.
		Assert.Equal(390, first.position.z);
		Assert.Equal(first.position, Blocks().Last().position);
		// The slant train pool still holds four objects, so recycled trains are reused rather than
		// added.
		Assert.Equal(4, Pools.slantTrainPool.objectArrayList.Count);
		Assert.Equal(first.position.z + 20, Items(Pools.slantTrainPool, first).Single().z);
		GameObject powerUp = PowerUps().Single();
		// The power-up stands at the spawn point z of the recycled platform.
		Assert.Equal(first.FindChild("Spwan Point").position.z, powerUp.transform.position.z);
		// The player keeps out of the power-up's lane.
		if(powerUp.transform.position.x == 0)
		{
			Swipe(-1, 0);
		}
		GameLevel.Frames(390);
		Assert.Equal(powerUp, PowerUps().Single());
		GameLevel.Frames(270);
		// Unity's bool conversion is false once the object is destroyed: the power-up left behind
		// the camera is removed and a new one stands past z 490.
		Assert.False(powerUp);
		Assert.True(PowerUps().Single().transform.position.z > 490);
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
		// Score is the whole part of the player's z minus 2: at z 47.6 the score is 45.
		Assert.Equal((int)Player.transform.position.z - 2, score);
		Assert.True(score > 40);
		Tap();
		Assert.Equal(Game.GameState.Playing, Game.gameState);
		// A tap during play changes neither the state nor the centre lane, 1.
		Assert.Equal(1, Player.currentLane);
	}

	[Fact]
	public void SwipesChangeLaneJumpSlideAndSideCollidersSendThePlayerBack()
	{
		Load(Empty());
		Tap();
		Swipe(-1, 0);
		Swipe(-1, 0);
		// Lanes run from 0 to 2: the second left swipe from lane 1 is ignored.
		Assert.Equal(0, Player.currentLane);
		GameLevel.Frames(30);
		// Lane 0 lies at x -6.
		Assert.Equal(-6, Player.transform.position.x);
		Swipe(1, 0);
		Swipe(1, 0);
		Swipe(1, 0);
		Assert.Equal(2, Player.currentLane);
		// A second jump in the air is refused: the player goes no higher than one jump takes him.
		Swipe(0, 1);
		float top = 0;
		for(int i = 0; i < 60; i++)
		{
			if(i == 10)
			{
				Swipe(0, 1);
			}
			GameLevel.Frames(1);
			top = Math.Max(top, Player.transform.position.y);
		}
		// The peak of one jump launched at jumpHeight under gravity is jumpHeight² / (2 ×
		// gravity); with 10 and 25 that is 2.
		Assert.InRange(top, 1, GameManager.instance.jumpHeight * GameManager.instance.jumpHeight / (2 * GameManager.instance.gravity));
		Assert.Equal(0, Player.transform.position.y);
		Swipe(0, -1);
		Assert.True(Player.isRolling);
		Assert.Equal("Roll", Clip());
		GameLevel.Frames(60);
		Swipe(0, 1);
		GameLevel.Frames(3);
		Assert.True(Player.transform.position.y > 1);
		// A downward swipe in the air brings the player to the ground within 8 frames.
		Swipe(0, -1);
		GameLevel.Frames(8);
		Assert.Equal(0, Player.transform.position.y);

		Load(GameLevel.Block("Train", "TTTT", "....", "...."));
		Tap();
		GameLevel.Frames(30);
		Vector3[] trains = Items(Pools.redTrainPool, Blocks()[0]).Concat(Items(Pools.greenTrainPool, Blocks()[0])).ToArray();
		// Swiping toward the side of the train lane hits its side collider.
		Swipe(Math.Sign(trains[0].x), 0);
		GameLevel.Frames(30);
		Assert.Equal(1, Player.currentLane);
		Assert.Equal(0, Player.transform.position.x);
		Assert.Equal(Game.GameState.Playing, Game.gameState);
	}

	[Fact]
	public void TrainsAndBarigadesEndTheRunOnce()
	{
		StringWriter output = Capture();
		Load(GameLevel.Block("Train", "....", ".TT.", "...."));
		// Reset so this run's score becomes the best score.
		Game.bestScore = 0;
		Tap();
		GameLevel.Frames(40);
		Assert.Equal(Game.GameState.GameOver, Game.gameState);
		Assert.Equal("DeathTwo", Clip());
		Assert.False(SoundFxManager.instance.gameMusic.isPlaying);
		int score = GamePlayGUI.instance.score;
		Assert.True(score > 0);
		Assert.Equal(score, Game.bestScore);
		// The best score is written to PlayerPrefs.txt as soon as the run ends.
		Assert.Contains("BestScore=" + score, File.ReadAllText("PlayerPrefs.txt"));
		// The game over screen is not yet shown 40 frames in.
		Assert.False(GamePlayGUI.instance.gameOverScreenPrefab.activeSelf);
		// The player is put at the front of the second train: that collision changes nothing.
		Game.bestScore = 0;
		// The player is moved 20 units forward.
		Player.transform.position += new Vector3(0, 0, 20);
		GameLevel.Frames(60);
		Assert.Equal(0, Game.bestScore);
		// The game over screen shows within 60 further frames, with exactly one interstitial line
		// printed.
		Assert.True(GamePlayGUI.instance.gameOverScreenPrefab.activeSelf);
		Assert.Single(output.ToString().Split('\n'), line => line.Contains("interstitial"));

		// A small barigade ends the run, a large one unless the player slides under it; the best score only rises.
		foreach((bool large, bool slide) in new[] { (false, true), (true, false), (true, true) })
		{
			// Set high so a short run can never beat it.
			Game.bestScore = 100000;
			Load(Empty());
			Lay(large ? Pools.largeBarigadePool : Pools.smallBarigadePool, 0, 30);
			Tap();
			GameLevel.Frames(10);
			if(slide)
			{
				Swipe(0, -1);
			}
			GameLevel.Frames(30);
			Assert.Equal(large && slide ? Game.GameState.Playing : Game.GameState.GameOver, Game.gameState);
			// A small barigade kills with DeathOne, a large one with DeathTwo, and sliding under a
			// large one keeps the Roll clip.
			Assert.Equal(large && slide ? "Roll" : large ? "DeathTwo" : "DeathOne", Clip());
			Assert.Equal(100000, Game.bestScore);
		}
	}

	[Fact]
	public void RunningThroughCoinsCountsThemAndTakesThemOff()
	{
		Load(Empty());
		GameObject[] coins = Coins(0, 20);
		Tap();
		GameLevel.Frames(60);
		// All three centre lane coins are counted and taken off the track.
		Assert.Equal("3", GamePlayGUI.instance.coinText.text);
		Assert.All(coins, coin => Assert.False(coin.activeSelf));
	}

	[Fact]
	public void MagnetDrawsCoinsInRangeUntilItsTimeEnds()
	{
		Load(Empty());
		// Two seconds, which is 120 frames at the 60 frames per second these tests assume.
		GameManager.instance.powerDuration = 2;
		Tap();
		PowerUp(0, 10);
		// The coins lie in the left lane while the player runs in the centre, so only the magnet
		// can collect them.
		GameObject[] coins = Coins(-6, 50);
		GameLevel.Frames(60);
		Assert.True(Player.magnetObject.activeSelf);
		Assert.Equal("RunMagnet", Clip());
		Assert.Equal("3", GamePlayGUI.instance.coinText.text);
		Assert.All(coins, coin => Assert.False(coin.activeSelf));
		GameLevel.Frames(30);
		// A second magnet, 1.4 s after the first, restarts the 2 s.
		PowerUp(0, Player.transform.position.z + 5);
		GameLevel.Frames(60);
		Assert.True(Player.magnetObject.activeSelf);
		GameLevel.Frames(90);
		// 150 frames, 2.5 s, after the second magnet it has ended and the Run clip is back.
		Assert.False(Player.magnetObject.activeSelf);
		Assert.Equal("Run", Clip());
	}

	[Fact]
	public void JetpackFliesOverTrainsThroughTheUpperCoinsThenFallsBack()
	{
		// A centre lane train in slot 0, then empty blocks so the flight meets nothing else.
		Load(GameLevel.Block("Train", "....", "T...", "...."), Empty(), Empty(), Empty(), Empty());
		GameManager.instance.powerDuration = 2;
		Tap();
		PowerUp(1, 2);
		GameLevel.Frames(60);
		Assert.True(Player.jetPackObject.activeSelf);
		Assert.Equal(Game.GameState.Playing, Game.gameState);
		Assert.Equal(GameManager.instance.jetPackHeight, Player.transform.position.y);
		float z = Player.transform.position.z;
		GameLevel.Frames(1);
		// While flying, one frame moves the player playerStartSpeed × speedBoostDueToJetPack / 60,
		// to three decimals.
		Assert.Equal(GameManager.instance.playerStartSpeed * GameManager.instance.speedBoostDueToJetPack / 60, Player.transform.position.z - z, 3);
		GameLevel.Frames(150);
		Assert.False(Player.jetPackObject.activeSelf);
		Assert.Equal(0, Player.transform.position.y);
		// The flight collects exactly numberOfUpperCoins coins.
		Assert.Equal(GameManager.instance.numberOfUpperCoins.ToString(), GamePlayGUI.instance.coinText.text);
		z = Player.transform.position.z;
		GameLevel.Frames(1);
		// After landing, the speed per frame is back to playerStartSpeed / 60.
		Assert.Equal(GameManager.instance.playerStartSpeed / 60, Player.transform.position.z - z, 3);
	}

	[Fact]
	public void CameraKeepsItsDistanceAndFollowsTheLane()
	{
		Load(Empty());
		Transform camera = Camera.main.transform;
		float distance = camera.position.z - Player.transform.position.z;
		Tap();
		Swipe(-1, 0);
		GameLevel.Frames(150);
		// The camera keeps its z distance from the player to three decimals.
		Assert.Equal(distance, camera.position.z - Player.transform.position.z, 3);
		// After the left swipe the camera's x settles within half a unit of the left lane at -6.
		Assert.InRange(camera.position.x, -6.5f, -5.5f);
	}

	[Fact]
	public void PauseStopsTimeUntilPressedAgain()
	{
		StringWriter output = Capture();
		Load(Empty());
		Tap();
		// PauseGame toggles: the first call pauses and the second resumes.
		GamePlayGUI.instance.PauseGame();
		float z = Player.transform.position.z;
		GameLevel.Frames(30);
		Assert.Equal(0, Time.timeScale);
		// With timeScale 0 the player stays at the same z for 30 frames.
		Assert.Equal(z, Player.transform.position.z);
		Assert.True(GamePlayGUI.instance.PausePanel.activeSelf);
		Assert.Contains("interstitial", output.ToString());
		GamePlayGUI.instance.PauseGame();
		GameLevel.Frames(30);
		Assert.False(GamePlayGUI.instance.PausePanel.activeSelf);
		Assert.True(Player.transform.position.z > z);
	}

	[Fact]
	public void RestartBeginsANewRunAndMainMenuAsksForItsLevel()
	{
		Load(GameLevel.Block("Train", "....", "..T.", "...."));
		// Centre lane coins at z 10 are collected before the train in slot 2 ends the run.
		Coins(0, 10);
		Tap();
		GameLevel.Frames(90);
		Assert.Equal(Game.GameState.GameOver, Game.gameState);
		Assert.NotEqual("0", GamePlayGUI.instance.coinText.text);
		int best = Game.bestScore;
		GamePlayGUI.instance.RestartButtonClicked();
		GameLevel.Frames(2);
		Assert.Equal(Game.GameState.Start, Game.gameState);
		Assert.Equal("0", GamePlayGUI.instance.scoreText.text);
		Assert.Equal("0", GamePlayGUI.instance.coinText.text);
		// Restart zeroes the score and coin texts but keeps the best score.
		Assert.Equal(best, Game.bestScore);
		object asked = null;
		// Replaces the level loader with one that records the request and returns -1.
		Application.loader = level =>
		{
			asked = level;
			return -1;
		};
		GamePlayGUI.instance.MainMenuButtonClicked();
		GameLevel.Frames(1);
		Assert.Equal("Main Menu", asked);
	}

	[Fact]
	public void PlatformMaterialGetsTheCurveAmount()
	{
		Load();
		Material material = ((GameObject)PlatformManager.instance.platformArrayList[0]).renderer.sharedMaterial;
		// The platform's shared material holds platformCurveAmount in its _QOffset vector.
		Assert.Equal(GameManager.instance.platformCurveAmount, material.GetVector("_QOffset"));
	}
}
