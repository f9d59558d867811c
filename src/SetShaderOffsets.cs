/*
 * In scene index 1, copies the platform curve amount into the shared material's _QOffset vector.
 */
using UnityEngine;

public class SetShaderOffsets : MonoBehaviour 
{
	void Start () 
	{
		if(Application.loadedLevel == 1)
		{
			renderer.sharedMaterial.SetVector("_QOffset", GameManager.instance.platformCurveAmount);
		}
	}
}
