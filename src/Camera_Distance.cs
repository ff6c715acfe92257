/*
 * Moves the camera a fixed three units along its forward axis on each frame the scroll wheel
 * turns: positive zooms in, negative zooms out.
 */
using UnityEngine;

public class Camera_Distance : MonoBehaviour
{	
	private Transform This_Transform;

	void Start ()
	{
		This_Transform = transform;
	}
	
	void Update ()
	{
		if (Input.GetAxis("Mouse ScrollWheel") > 0)
		{	// ズームイン
			This_Transform.position += This_Transform.forward * 3.0f;
		} 
		else if (Input.GetAxis("Mouse ScrollWheel") < 0)
		{	// ズームアウト
			This_Transform.position -= This_Transform.forward * 3.0f;
		}
	}
}
