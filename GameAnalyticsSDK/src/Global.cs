/*
 * Holds a struct bundling runner speed, run timing, jump speed and pose.
 */
using UnityEngine;


public  class Global: MonoBehaviour {

	public struct stglobalplayer {
		public float speedrunner ;
		public float timesrunner ;
		public float speedjump ;
		public Vector3 positionply ;
		public Quaternion rotationply;
	}



}
