/*
 * Hands out reusable instances of one prefab. GetObject returns the first inactive instance held,
 * or else instantiates a new one under this transform and keeps it. Callers position and activate
 * the object, and deactivating it makes it available again.
 */
using UnityEngine;
using System.Collections;

public class ObjectPooling : MonoBehaviour 
{
	
	public GameObject objectToPool;
	internal ArrayList objectArrayList;
	
	void Awake()
	{
		objectArrayList  = new ArrayList();
	}
	
	internal GameObject GetObject()
	{
		GameObject temp = null;
		for (int i = 0; i < objectArrayList.Count; i++) 
		{
			if ( !((GameObject)objectArrayList[i]).activeSelf )
			{
				temp = (GameObject)objectArrayList[i];
				break;
			}
		}
		
		if (temp != null)
		{
			return temp;
		}
		else
		{
			temp = (GameObject)Instantiate (objectToPool, Vector3.zero, Quaternion.identity);
			temp.transform.parent=transform;
			objectArrayList.Add (temp);
			return temp;
		}
	}	
}
