/*
 * When a non-AI Player enters, shows the hint named hintName; entering colliders must carry a
 * Player.
 */
using UnityEngine;

public class PlayerTutorialTrigger : MonoBehaviour {
    public string hintName;
    private void OnTriggerEnter(Collider other) {
        Player player = other.GetComponent<Player>();
        if (player.GetIsAI() == false) {
            player.ShowHint(hintName);
        }
    }
}
