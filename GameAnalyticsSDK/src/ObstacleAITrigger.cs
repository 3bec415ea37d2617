/*
 * When a collider carrying PlayerAI enters this trigger, that AI is asked to perhaps jump; other
 * colliders are ignored.
 */
using UnityEngine;

public class ObstacleAITrigger : MonoBehaviour {
    private float timeToKeepDeactivated = 3f;

    void OnTriggerEnter(Collider other) {
        PlayerAI playerAI = other.GetComponent<PlayerAI>();
        if (playerAI != null) {
            playerAI.JumpOrder();
        }
    }

    void ActivateObject() {
        if (gameObject != null) {
            gameObject.SetActive(true);
        }
    }
}
