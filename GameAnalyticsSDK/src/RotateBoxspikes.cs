/*
 * Spins about z at rotationSpeed degrees per second; an unshielded player touching it loses one
 * life with a revive offer.
 */
using UnityEngine;

public class RotateBoxspikes : MonoBehaviour {
	
	
	public float rotationSpeed = 100.0f;
	void Update () {
		transform.Rotate (0, 0, rotationSpeed*Time.deltaTime);
	}
	
	void OnTriggerEnter(Collider otherobjs){
		
		if(otherobjs.gameObject.tag.Contains("Player") && !otherobjs.GetComponent<Player>().GetIsShielded())
		{
			otherobjs.GetComponent<Player>().LooseLife(true, 1);
			
		}
	}
}
