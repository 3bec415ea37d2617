/*
 * Moves objectToMove toward each point in turn at speed units per second and loops back to the
 * first point after the last. Start makes point 1 the first target.
 */
using UnityEngine;

public class MoveObstacle : MonoBehaviour {
   public Transform objectToMove;
   public Transform[] points;
   private int destPoint = 0;
   public float allowence = 5f;
   public float speed = 3;

   private void Start() {
      UpdateTarget();
   }
   private void Update() {
      objectToMove.position = Vector3.MoveTowards(objectToMove.position, points[destPoint].position, speed * Time.deltaTime);

      // Getting within allowence units of the target counts as arriving there.
      if (Vector3.Distance(objectToMove.position, points[destPoint].position) < allowence) {
         UpdateTarget();
      }
   }
   private void UpdateTarget() {
      if (points.Length == 0)
         return;

      destPoint = (destPoint + 1) % points.Length;
   }
}
