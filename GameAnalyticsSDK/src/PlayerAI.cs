/*
 * Decides at random whether an AI player obeys an obstacle trigger's jump order and, if so, calls
 * Player.Jump after a random delay.
 */
using UnityEngine;

public class PlayerAI : MonoBehaviour {
   private Player _Player;
   [SerializeField] private float minChance;
   private float timeToReact;
   [SerializeField] private float minTimeToReact;
   [SerializeField] private float maxTimeToReact = .1f;

   // Start is called before the first frame update
   void Start() {
      _Player = GetComponent<Player>();
   }

   public void JumpOrder() {
      float chance = Random.Range(0, 1f);
      // With minChance 0.3, about 70% of orders lead to a jump. The delay is drawn between
      // minTimeToReact and maxTimeToReact seconds.
      if (chance >= minChance) {
         timeToReact = Random.Range(minTimeToReact, maxTimeToReact);
         Invoke("Jump", timeToReact);
      } else {
         //donothing
      }
   }

   private void Jump() {
      _Player.Jump();
   }

   public void SetMinChance(float newMinChance) {
      minChance = newMinChance;
   }
   public void SetTimeToReact(float newTimeToReact) {
      timeToReact = newTimeToReact;
   }
}
