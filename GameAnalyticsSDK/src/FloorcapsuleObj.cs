/*
 * Spawns an unparented coin at the coin anchor on about 60% of calls when a prefab is set;
 * PlatformsObj calls it for each floor platform.
 */
using UnityEngine;

public class FloorcapsuleObj : MonoBehaviour
{
    public Transform coinPosition;

    public GameObject coinPrefab;

    public void createObjs()
    {
        float pb = Random.Range(0f, 1f);
        if (pb <= 0.6f)
        {
            if (coinPrefab != null)
            {
                Instantiate(coinPrefab, coinPosition.position, coinPosition.rotation);
            }
        }
    }

}
