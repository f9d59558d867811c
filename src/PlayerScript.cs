/*
 * Moves the player with a CharacterController. Forward motion is set only while grounded, gravity
 * pulls down unless the jetpack is on, and x eases toward the current lane. Height is clamped
 * between 0 and the jetpack height. The swipe methods change lane, jump or roll, and Update
 * detects the landing that ends a jump or flight and restores gravity and the run animation.
 */
using UnityEngine;

public class PlayerScript : MonoBehaviour 
{
	public static PlayerScript instance;
	
	private Transform myTransform;
	
	public GameObject playerFBX;
	public GameObject magnetObject;
	public GameObject jetPackObject;
	
	public CharacterController controller;

	private float speed;
	public bool isGrounded;
	internal int previousLane;
	
	/// <summary>
	/// Height from the last frame on the ground or with the jetpack; CameraFollowScript follows it
	/// while the player is airborne.
	/// </summary>
	internal float baseHeight;
	
	/// <summary>
	/// Set to 1 while the jetpack is on and 0 otherwise; it scales the upward part of the move
	/// vector.
	/// </summary>
	internal int isJetPackActive;
	
	internal bool isRolling;
	
	public float yPos;
	
	internal int currentLane = 1;//0 Left, 1 Center, 2 Right
	
	private float gravity;
	
	internal float speedBoostDueToJetPack = 1.0f;
	
	internal bool hasJumpedFromGround = false;
	
	bool jumpJustPressed = false;

	public Vector3 moveDirection = Vector3.zero;
	
	void Awake()
	{
		instance = this;
		myTransform = this.transform;
	}
	
	void Start () 
	{
		magnetObject.SetActive(false);
		jetPackObject.SetActive(false);
		
		previousLane = currentLane;
		
		gravity = GameManager.instance.gravity;

		speed = GameManager.instance.playerStartSpeed;
	}
	
	void Update () 
	{
		if(Game.gameState != Game.GameState.Playing)
		{
			return;
		}

		isGrounded = controller.isGrounded;
		
		if(controller.isGrounded || PlayerPowerManager.instance.isJetpackEnabled)
		{
			baseHeight = myTransform.position.y;
		}

		// Skipped on the jump frame so that the jump velocity set in UpSwiped is not overwritten.
		if(controller.isGrounded && jumpJustPressed == false)
		{	
			// With the jetpack, a boost of 2 and a speed of 50 this gives y = 1 * 0.4 * 2 * 50 =
			// 40 and z = 2 * 50 = 100 per second; without the jetpack, y = 0 and z = 50.
			moveDirection = new Vector3(0,isJetPackActive * 0.4f * speedBoostDueToJetPack,1 * speedBoostDueToJetPack);
			moveDirection = myTransform.TransformDirection(moveDirection);
			moveDirection *= speed;
		}
		jumpJustPressed = false;
		
		if(!PlayerPowerManager.instance.isJetpackEnabled)
		{
			moveDirection.y -= gravity * Time.deltaTime;
		}
		
		moveDirection.y = Mathf.Max(-80,moveDirection.y);
		yPos = moveDirection.y;
		controller.Move (moveDirection * Time.deltaTime);
		
		
		myTransform.position = Vector3.MoveTowards(myTransform.position,
												   new Vector3(GameManager.instance.lanePositions[currentLane],
															   myTransform.position.y,
															   myTransform.position.z),
												   GameManager.instance.playerLeftRightSpeed*Time.deltaTime);
		
		myTransform.position = new Vector3(myTransform.position.x,
										   Mathf.Clamp(myTransform.position.y,0, GameManager.instance.jetPackHeight
											),
										   myTransform.position.z);
		
		if(hasJumpedFromGround)
		{
			if(controller.isGrounded)
			{
				print("Has Touched Ground");
				
				hasJumpedFromGround = false;
				
				// Gravity differs from the configured value only after a mid-air roll, and that
				// roll's own delayed PlayRunAnimation restores the animation.
				if(gravity == GameManager.instance.gravity)//Do not change run anim while sliding
				{
					PlayerAnimationController.instance.PlayRunAnimation();
				}

				GameObject.Find("Santa-02").GetComponent<Animator>().SetBool("Jump", false);

				PlayerPowerManager.instance.isJetPackJustTurnedOff = false;
				
				gravity = GameManager.instance.gravity;
			}
		}
	}
	
	internal void UpSwiped()
	{
		if(!controller.isGrounded)
		{
			return;
		}
		
		SoundFxManager.instance.jumpSound.Play();

		
		jumpJustPressed = true;
		moveDirection.y = GameManager.instance.jumpHeight;

		
		GameObject.Find("Santa-02").GetComponent<Animator>().SetBool("Jump", true);

		PlayerAnimationController.instance.CancelInvoke("PlayRunAnimation");
		
		playerFBX.animation.Play("Jump");
		hasJumpedFromGround = true;
	}
	
	internal void DownSwiped()
	{	
		if(playerFBX.animation.IsPlaying("Flying") || PlayerPowerManager.instance.isJetPackJustTurnedOff)
		{
			return;
		}
		

		SoundFxManager.instance.jumpSound.Play();

		
		if(!controller.isGrounded)	
		{
			// A roll in mid-air sets a very strong gravity so the player drops quickly, and
			// landing restores the normal value.
			gravity = 1000;
		}
		
		isRolling = true;

		GameObject.Find("Santa-02").GetComponent<Animator>().SetBool("Slide", true);
			
		playerFBX.animation.Play("Roll");

		// The character's slide flag clears after 0.5 seconds, and the run animation returns after
		// 0.7 seconds.
		Invoke("PlayRun", 0.5f);

		PlayerAnimationController.instance.CancelInvoke("PlayRunAnimation");
		PlayerAnimationController.instance.Invoke("PlayRunAnimation",0.7f);
	}
	
	void PlayRun()
	{
		GameObject.Find("Santa-02").GetComponent<Animator>().SetBool("Slide", false);
	}
		
	internal void RightSwiped()
	{	
		if(currentLane == 2)
		{
			return;
		}
		
		SoundFxManager.instance.jumpSound.Play();

		
		previousLane = currentLane;
		// Lanes run from 0 to 2. previousLane lets a side-wall hit undo this move.
		currentLane++;
		

		if(isGrounded)
		{
			playerFBX.animation.Play("StepRight");
			PlayerAnimationController.instance.Invoke("PlayRunAnimation", 0.2f);
		}
	}
	
	internal void LeftSwiped()
	{
		if(currentLane == 0)
		{
			return;
		}
		
		SoundFxManager.instance.jumpSound.Play();
		
		previousLane = currentLane;		
		currentLane--;
		
		if(isGrounded)
		{
			playerFBX.animation.Play("StepLeft");
			PlayerAnimationController.instance.Invoke("PlayRunAnimation", 0.2f);
		}
	}
	
}
