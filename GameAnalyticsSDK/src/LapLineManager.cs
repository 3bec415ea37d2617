/*
 * Passes any collider whose tag contains "Player" and that enters this trigger to
 * GameManager.UpdateLaps.
 */
using UnityEngine;

public class LapLineManager : MonoBehaviour {

	GameManager _GameManager;

	// Use this for initialization
	void Start () 
	{
		_GameManager = FindObjectOfType<GameManager> ();
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.tag.Contains ("Player")) 
		{
			_GameManager.UpdateLaps (other.GetComponent<Player>());
		}
	}
}
