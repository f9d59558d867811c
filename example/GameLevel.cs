// The gameplay level, level 1, built as the engine loads it from its scene: the objects, their
// components and the wiring the scripts expect, with blank boxes for art. Level 0, "Main Menu", is not
// in this project.
using System;
using UnityEngine;

public static class GameLevel
{
	/// <summary>
	/// Game time each engine step advances at time scale 1, so 60 steps make one second.
	/// </summary>
	public const float frameTime = 1.0f / 60;
	/// <summary>
	/// The distance from a platform's origin to both its spawn point and its destroy point.
	/// </summary>
	public const float platformLength = 100;

	// Loads level 1 in the frame it runs.
	public static void Load()
	{
		// The loader has to be set before the level is asked for. Engine.Step calls it only at the
		// end of a frame in which a level was asked, so Frames(1) is what builds level 1.
		Application.loader = Build;
		Application.LoadLevel(1);
		Frames(1);
	}

	/// <summary>
	/// Steps the engine once per count. A count of zero or less runs no frame.
	/// </summary>
	public static void Frames(int count)
	{
		for(int i = 0; i < count; i++)
		{
			Engine.Step(frameTime);
		}
	}

	// A press of the pointer, then its release dragged by (dx, dy) pixels: a tap when both are 0.
	public static void Pointer(float dx, float dy)
	{
		// Step clears mouseDown and mouseUp after every frame, so the press and the release each
		// last exactly one frame. Pointer(200, 0), for example, releases 200 pixels right of where
		// it pressed.
		Input.mousePosition = Vector3.zero;
		Input.mouseDown = true;
		Frames(1);
		Input.mousePosition = new Vector3(dx, dy, 0);
		Input.mouseUp = true;
		Frames(1);
	}

	/// <summary>
	/// Only the int 1 matches the Equals test, so a level name or any other index gives -1, and the
	/// engine then keeps its loaded level. The player is made first because the camera and the
	/// managers hold references to it.
	/// </summary>
	public static int Build(object level)
	{
		if(!level.Equals(1))
		{
			return -1;
		}
		GameObject player = Make("Player", null, "Player");
		PlayerScript playerScript = player.AddComponent<PlayerScript>();
		// A 2 by 4 by 2 box standing on the player's feet.
		playerScript.controller = Box<CharacterController>(player, 2, 4, 2);
		playerScript.playerFBX = Make("Santa-02", player);
		// The run clip plays by itself, as the model's default clip.
		playerScript.playerFBX.AddComponent<Animation>().Play("Run");
		playerScript.playerFBX.AddComponent<Animator>();
		playerScript.playerFBX.AddComponent<PlayerAnimationController>();
		// This is a child of the object with the CharacterController, so the engine tests its 20
		// by 8 by 40 box as moving, against the level's other colliders.
		playerScript.magnetObject = Make("Magnet", player, "CoinCollector");
		Box<BoxCollider>(playerScript.magnetObject, 20, 8, 40);
		playerScript.jetPackObject = Make("Jetpack", player);
		player.AddComponent<PlayerCollisionDetector>().coinPfx = Make("Coin Particles", player).AddComponent<ParticleEmitter>();
		player.AddComponent<PlayerPowerManager>();
		player.AddComponent<AudioSource>();
		player.AddComponent<SwipeDetector>();

		GameObject camera = Make("Main Camera", null, "MainCamera");
		// Places the camera 8 above and 12 behind the player's start.
		camera.transform.position = new Vector3(0, 8, -12);
		camera.AddComponent<Camera>();
		camera.AddComponent<AudioSource>();
		camera.AddComponent<CameraFollowScript>().target = player.transform;
		Make("Game Over Sound").AddComponent<AudioSource>();
		Make("Button Tap Sound").AddComponent<AudioSource>();

		GameObject managers = Make("Game Manager");
		GameManager gameManager = managers.AddComponent<GameManager>();
		// Lanes are indexed by PlayerScript.currentLane, as UpperCoinsScript reads them: 0 gives x
		// = -6, 1 gives 0 and 2 gives 6.
		gameManager.lanePositions = new float[] { -6, 0, 6 };
		gameManager.player = player;
		gameManager.numberOfUpperCoins = 10;
		gameManager.platformCurveAmount = new Vector4(0, -0.002f, 0, 0);
		BlockManager blockManager = managers.AddComponent<BlockManager>();
		// Empty lane strings give a first block with no items.
		blockManager.firstBlock = Block("First Block", "", "", "");
		// Each lane has four slots. In Block 1, for example, "TT.." reads as Train, Train,
		// Nothing, Nothing.
		blockManager.blockPrefabs = new GameObject[] { Block("Block 1", "TT..", "..B.", "S..T"), Block("Block 2", ".B..", "T..T", "..B."), Block("Block 3", "..TT", ".S..", "B...") };
		blockManager.testBlocks = new GameObject[0];
		PlatformManager platformManager = managers.AddComponent<PlatformManager>();
		platformManager.platform = new GameObject[] { Platform() };
		platformManager.startPos = new Vector3(0, 0, -10);
		// The power-up prefabs carry these tags as written.
		managers.AddComponent<PowerUpGenerator>().powerUps = new GameObject[] { PowerUp("Magnet Power", "MagnetPower"), PowerUp("Jetpack Power", "JatPackPower") };
		ObjectPoolingManager pools = managers.AddComponent<ObjectPoolingManager>();
		// Each pool is a child of the managers object named after its prefab, such as "Coin Pool".
		pools.coinPool = Pool(managers, Coin());
		// Red and green trains get a front box; the slant train does not.
		pools.redTrainPool = Pool(managers, Train("Red Train", true));
		pools.greenTrainPool = Pool(managers, Train("Green Train", true));
		pools.slantTrainPool = Pool(managers, Train("Slant Train", false));
		// The two barigades differ only in tag and box height, 2 and 8.
		pools.smallBarigadePool = Pool(managers, Barigade("Small Barigade", "SmallBarigade", 2));
		pools.largeBarigadePool = Pool(managers, Barigade("Large Barigade", "LargeBarigade", 8));
		SoundFxManager sounds = managers.AddComponent<SoundFxManager>();
		// All three sounds are AudioSources on the one managers object, told apart only by these
		// fields.
		sounds.gameMusic = managers.AddComponent<AudioSource>();
		// The music plays on awake, as its scene setting has it.
		sounds.gameMusic.Play();
		sounds.coinCollectSound = managers.AddComponent<AudioSource>();
		sounds.jumpSound = managers.AddComponent<AudioSource>();
		managers.AddComponent<UpperCoinsScript>();

		GamePlayGUI gui = Make("GUI").AddComponent<GamePlayGUI>();
		// The score panel starts hidden and the coins panel starts shown.
		gui.scoreText = Panel(gui, "Score", false).AddComponent<TextMesh>();
		gui.coinText = Panel(gui, "Coins", true).AddComponent<TextMesh>();
		gui.tapToStart = Panel(gui, "Tap To Start", true);
		gui.pauseButton = Panel(gui, "Pause Button", true);
		gui.PausePanel = Panel(gui, "Pause Panel", false);
		gui.background = Panel(gui, "Background", false);
		gui.gameOverScreenPrefab = Panel(gui, "Game Over", false);
		return 1;
	}

	/// <summary>
	/// At build time every parent is still at the origin. Because the parent setter keeps world
	/// position, a child's local offset therefore stays zero until it is set.
	/// </summary>
	static GameObject Make(string name, GameObject parent = null, string tag = "Untagged")
	{
		GameObject o = new GameObject(name);
		o.tag = tag;
		if(parent != null)
		{
			o.transform.parent = parent.transform;
		}
		return o;
	}

	static GameObject Panel(GamePlayGUI gui, string name, bool shown)
	{
		// A panel hidden here keeps its scripts from waking, because the load's Enable skips
		// inactive objects.
		GameObject panel = Make(name, gui.gameObject);
		panel.SetActive(shown);
		return panel;
	}

	// A box from its object's position forward, on the ground, centred across.
	static T Box<T>(GameObject o, float width, float height, float length) where T : Collider, new()
	{
		// Box(player, 2, 4, 2), for example, gives center (0, 2, 1) and size (2, 4, 2). The box
		// spans x -1 to 1, y 0 to 4 and z 0 to 2 around the object.
		T box = o.AddComponent<T>();
		box.center = new Vector3(0, height / 2, length / 2);
		box.size = new Vector3(width, height, length);
		return box;
	}

	static GameObject Part<T>(GameObject parent, string name, float z) where T : Component, new()
	{
		// Makes a child set z ahead along its parent with one component of type T. It is used for
		// the destroy points.
		GameObject part = Make(name, parent);
		part.transform.localPosition = new Vector3(0, 0, z);
		part.AddComponent<T>();
		return part;
	}

	static ObjectPooling Pool(GameObject managers, GameObject prefab)
	{
		// Holds the prefab as the pool's template.
		ObjectPooling pool = Make(prefab.name + " Pool", managers).AddComponent<ObjectPooling>();
		pool.objectToPool = prefab;
		return pool;
	}

	// A block prefab; each lane is written one character a slot: '.' nothing, 'T' train, 'S' slant
	// train, 'B' barigade.
	public static GameObject Block(string name, string left, string center, string right)
	{
		// Each character becomes its index in ".TSB", cast to ItemType: "S..T" gives SlantTrain,
		// Nothing, Nothing, Train. A character not in the string gives -1, which names no
		// ItemType.
		Func<string, ItemType[]> lane = items => Array.ConvertAll(items.ToCharArray(), c => (ItemType)".TSB".IndexOf(c));
		GameObject block = Make(name);
		BlockScript blockScript = block.AddComponent<BlockScript>();
		blockScript.leftLaneItem = lane(left);
		blockScript.centerLaneItem = lane(center);
		blockScript.rightLaneItem = lane(right);
		block.AddComponent<GenerateCoinsInBlock>();
		// Taken out of the level as a template, so it gets no messages until a copy is made.
		return Engine.Prefab(block);
	}

	static GameObject Platform()
	{
		GameObject platform = Make("Platform");
		platform.AddComponent<Renderer>().sharedMaterial = new Material();
		platform.AddComponent<SetShaderOffsets>();
		// The spawn point and the destroy point both sit at the platform's far end.
		Make("Spwan Point", platform).transform.localPosition = new Vector3(0, 0, platformLength);
		Part<DestroyPointOnPlatform>(platform, "Destroy Point", platformLength);
		return Engine.Prefab(platform);
	}

	static GameObject Coin()
	{
		GameObject coin = Make("Coin", null, "Coin");
		Box<BoxCollider>(coin, 1, 2, 1);
		coin.AddComponent<CoinScript>().coinRenderer = Part<Renderer>(coin, "Coin Renderer", 0);
		return Engine.Prefab(coin);
	}

	// A train runs 20 long from its front; a slant train is a ramp, with no front to crash into.
	static GameObject Train(string name, bool front)
	{
		// Only a train with a front is tagged Train.
		GameObject train = Make(name, null, front ? "Train" : "Untagged");
		if(front)
		{
			Box<BoxCollider>(train, 4, 6, 2);
		}
		// Runs for side -1 and 1. This puts 1-wide walls at x = -2.5 and 2.5, flanking the 4-wide
		// front that spans -2 to 2, each 20 long.
		for(int side = -1; side <= 1; side += 2)
		{
			GameObject wall = Make("Side", train, "Side Collider");
			wall.transform.localPosition = new Vector3(side * 2.5f, 0, 0);
			Box<BoxCollider>(wall, 1, 6, 20);
		}
		// The destroy point sits at the train's far end, 20 along.
		Part<DestroyObstacle>(train, "Destroy Point", 20);
		return Engine.Prefab(train);
	}

	static GameObject Barigade(string name, string tag, float height)
	{
		GameObject barigade = Make(name, null, tag);
		// A 4-wide, 1-long box of the given height.
		Box<BoxCollider>(barigade, 4, height, 1);
		Part<DestroyObstacle>(barigade, "Destroy Point", 1);
		return Engine.Prefab(barigade);
	}

	static GameObject PowerUp(string name, string tag)
	{
		GameObject powerUp = Make(name, null, tag);
		Box<BoxCollider>(powerUp, 2, 2, 2);
		Part<DestroyPowerUp>(powerUp, "Destroy Point", 0);
		return Engine.Prefab(powerUp);
	}
}
