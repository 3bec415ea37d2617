/*
 * Flips the attached mesh inside out once at start: it negates every vertex normal and reverses
 * the winding of every triangle in each submesh.
 */
using UnityEngine;

[RequireComponent(typeof(MeshFilter))]
public class InvertNormals : MonoBehaviour {
   private void Start() {
      MeshFilter filter = GetComponent<MeshFilter>();

      if (filter != null) {
         Mesh mesh = filter.mesh;

         // Invert Normals
         var normals = mesh.normals;
         for (int i = 0; i < normals.Length; i++) {
            normals[i] = -normals[i];
         }
         mesh.normals = normals;
         // Invert Faces
         for (int m = 0; m < mesh.subMeshCount; m++) {
            int[] trilist = mesh.GetTriangles(m);
            for (int i = 0; i < trilist.Length; i += 3) {
               // Swapping the first two indices reverses the triangle's winding order, which flips
               // which side faces outward.
               int temp = trilist[i + 0];
               trilist[i + 0] = trilist[i + 1];
               trilist[i + 1] = temp;
            }
            mesh.SetTriangles(trilist, m);
         }
      }
   }
}
