/*
 * When a Player-tagged runner enters, it receives this waypoint's rotation, direction and race
 * index, plus a target point shifted 0.5 across the lane from the trigger. AI runners go to the
 * negative side and the human runner to the positive side, keeping them apart. Example: for
 * direction 1, an AI targets z minus 0.5.
 */
using UnityEngine;

public class WaypointTrigger : MonoBehaviour
{
	public int direction;
	public int indexInRace;
	private float separationFactor = 0.5f;

	void OnTriggerEnter(Collider otherobjs){

		if(otherobjs.gameObject.tag.Contains("Player"))
		{
			bool isAi = otherobjs.GetComponent<Player>().GetIsAI();
			float newPositionX = 0;
			float newPositionZ = 0;
			if (direction == 0 || direction == 2)
			{
				if (isAi == true)
				{
					newPositionX = -separationFactor;
				} else
				{
					newPositionX = separationFactor;
				}
			} else if (direction == 1 || direction == 3)
			{
				if (isAi)
				{
					newPositionZ = -separationFactor;
				} else
				{
					newPositionZ = separationFactor;
				}
			}
			Vector3 newPosition = new Vector3(transform.position.x + newPositionX, transform.position.y, transform.position.z + newPositionZ);
			otherobjs.GetComponent<Player>().setrotationposPlayer(this.transform.rotation, newPosition, direction, indexInRace);
		}
	}
}
