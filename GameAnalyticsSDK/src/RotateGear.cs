/*
 * Spins about y at rotationSpeed degrees per second; an unshielded player entering its trigger
 * loses one life with a revive offer.
 */
using UnityEngine;

public class RotateGear : MonoBehaviour {
	
	
	public float rotationSpeed = 100.0f;
	public ParticleSystem partysistem ; 

	void Update () {
		transform.Rotate (0, rotationSpeed*Time.deltaTime, 0);
	}

	void OnTriggerEnter(Collider otherobjs){
		
		if(otherobjs.gameObject.tag.Contains("Player") && !otherobjs.GetComponent<Player>().GetIsShielded())
		{
			otherobjs.GetComponent<Player>().LooseLife(true, 1);
		}
	}
}
