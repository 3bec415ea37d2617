/*
 * Hides all child renderers at Start and turns the object 2 degrees every frame. The countdown
 * drops by one per frame, not per second.
 */
using UnityEngine;

public class PlayerStore : MonoBehaviour {
	
	private Animator anim ;
	
	private Renderer[] rendrobjs;
	
	private bool enablerenderobj =false;
	
	private float timeplayerrend =10;

	// Use this for initialization
	void Start () {
		rendrobjs= gameObject.GetComponentsInChildren<Renderer>();
		for(int icount=0;icount< rendrobjs.Length;icount++){
			rendrobjs[icount].enabled =false;
		}
		enablerenderobj=true;
		
	}
	
	// Update is called once per frame
	void Update () {
		if(enablerenderobj){
				// Starting from 10, it goes negative on the eleventh Update, and the renderers are
				// then shown.
				timeplayerrend--;
				if(timeplayerrend <0){
						for(int icount=0;icount< rendrobjs.Length;icount++){
							rendrobjs[icount].enabled =true;
						}
						enablerenderobj=true;
				}
		}
		transform.Rotate (0, 2, 0);
		
	}
	
}
