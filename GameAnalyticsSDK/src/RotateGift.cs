using UnityEngine;

public class RotateGift : MonoBehaviour {
	
	public float rotationcb=30.0f;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
		// Degrees per frame, not per second, so spin speed follows frame rate.
		transform.Rotate(0,rotationcb,0);
	}
}
