/*
 * Spawns one copy of the life prefab at this object's position and rotation when a prefab is set.
 */
using UnityEngine;

public class LifePlatform : MonoBehaviour
{
    public GameObject  lifePrefab;

    public void CreateLife()
    {
        if(lifePrefab != null)
        {
            Instantiate(lifePrefab, transform.position, transform.rotation);
        }
    }
}
