/*
 * Singleton holding the scene's pools for coins, red, green and slant trains, and small and large
 * barricades.
 */
using UnityEngine;

public class ObjectPoolingManager : MonoBehaviour 
{
	public static ObjectPoolingManager instance;
	
	public ObjectPooling coinPool;

	public ObjectPooling redTrainPool;
	public ObjectPooling greenTrainPool;
	public ObjectPooling slantTrainPool;
	
	public ObjectPooling smallBarigadePool;
	public ObjectPooling largeBarigadePool;

	void Awake()
	{
		instance = this;	
	}
}
