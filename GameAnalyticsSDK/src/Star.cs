/*
 * Holds a numstar value and checks trigger entries for Player-tagged objects.
 */
using UnityEngine;



public class Star : MonoBehaviour {
	
	public int numstar; 
	

	// Use this for initialization
	void Start () {

	}
	

	void OnTriggerEnter(Collider otherobjs){
		
		if(otherobjs.gameObject.tag.Contains("Player"))
		{

		}
	}


}
