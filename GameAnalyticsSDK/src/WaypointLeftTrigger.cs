/*
 * Checks trigger entries for objects whose tag contains Player.
 */
using UnityEngine;
public class WaypointLeftTrigger : MonoBehaviour
{
	void OnTriggerEnter(Collider otherobjs){
		if(otherobjs.gameObject.tag.Contains("Player"))
		{
			
		}
	}
}
