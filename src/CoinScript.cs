/*
 * Spins a coin, and after it meets the player's collector trigger while the magnet is on, moves it
 * toward the player every frame that it is visible.
 */
using UnityEngine;

public class CoinScript : MonoBehaviour 
{
	public GameObject coinRenderer;
	
	public bool moveCoinTowardsPlayer = false;
	
	public float speed = 50.0f;
	
	void Start()
	{
		moveCoinTowardsPlayer = false;	
	}
	
	void Update()
	{
		transform.Rotate(Vector3.up * Time.deltaTime * 120);
		
		if(moveCoinTowardsPlayer && coinRenderer.renderer.isVisible)
		{
			transform.position = Vector3.MoveTowards(transform.position, PlayerScript.instance.transform.position, speed * Time.deltaTime);
		}
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.CompareTag("CoinCollector") && PlayerPowerManager.instance.isMagnetEnabled)
		{
			moveCoinTowardsPlayer = true;
		}
	}
	
	/// <summary>
	/// The flag is cleared on disable so a pooled coin that is reused later starts without the
	/// magnet pull.
	/// </summary>
	void OnDisable()
	{
		moveCoinTowardsPlayer = false;
	}
}
