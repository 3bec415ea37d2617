/*
 * Spawns a pickup and obstacles on one platform from two random draws: the first decides the coin,
 * and the second chooses among spikes, gear and propeller. Obstacles are parented to this
 * platform, but the coin is not.
 */
using UnityEngine;

public class ObstacleOrCoinRandomizer : MonoBehaviour
{
	public Transform coinPosition;
    public Transform spikesPosition;
    public Transform gearPosition;
    public Transform propellerPosition;
    public GameObject coinprefap;
    public GameObject boxspikesprefap;
    public GameObject gearprefap;
    public GameObject propellerprefap;

    public void createObjs()
	{
		float pb = Random.Range (0f, 1f);
        if (coinprefap != null && coinPosition != null)
        {
            // The coin spawns on a draw up to 0.6, or always when any obstacle anchor is missing.
            if (pb <= 0.6f || spikesPosition == null || gearPosition == null || propellerPosition == null)
            {
                Instantiate(coinprefap, coinPosition.position, coinPosition.rotation);
            }
        }

        // This one draw is shared by all three obstacles: up to 0.3 gives spikes, above 0.3 up to
        // 0.6 gives the gear, and above 0.6 gives the propeller, so a draw of 0.45 spawns only the
        // gear. A missing anchor makes the others spawn regardless.
        pb = Random.Range(0f, 1f);
        if (boxspikesprefap != null && spikesPosition != null)
        {
            if (pb <= 0.3f || gearPosition == null || propellerPosition == null)
            {
                Instantiate(boxspikesprefap, spikesPosition.position, spikesPosition.rotation, transform);
            }
        }

        if(gearprefap != null && gearPosition != null)
        {
            if ((pb > 0.3f && pb <= 0.6f) || spikesPosition == null || propellerPosition == null)
            {
                Instantiate(gearprefap, gearPosition.position, gearPosition.rotation, transform);
            }

        }
        if (propellerprefap != null && propellerPosition != null){
            if ((pb > 0.6f && pb <= 9f) || spikesPosition == null || gearPosition == null)
            {
                Instantiate(propellerprefap, propellerPosition.position, propellerPosition.rotation, transform);
            }
		}


	}



}
