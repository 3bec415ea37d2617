/*
 * Places the camera each LateUpdate at a fixed world offset of (5.5, 1.5, 5) from the target,
 * after Start turns it -124 degrees.
 */
using UnityEngine;

public class CameraPlayer : MonoBehaviour
{

	public Transform player;

	private Vector3 offset;

	void Start ()
	{

				offset = new Vector3(5.0f,2.0f,0f);		
				transform.Rotate (new Vector3(0f, -124f,0f));

						
	}

	void LateUpdate ()
	{
		float angle = 0;
		offset = Quaternion.AngleAxis (angle, Vector3.up) * offset;
		transform.position =  player.position + new Vector3(5.5f,1.5f,5.0f);
						
	}

	public void SetCameraTarget (GameObject target)
	{
		player = target.transform;
	}
}
