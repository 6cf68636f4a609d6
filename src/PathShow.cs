/*
 * Draws editor gizmo lines between consecutive child transforms, in hierarchy order.
 */
using UnityEngine;

public class PathShow : MonoBehaviour {

    public Transform[] AllPaths;
    public Color Cgizmoz;

    void OnDrawGizmos()
    {
        AllPaths = transform.GetComponentsInChildren<Transform>();
        Gizmos.color = Cgizmoz;

        for (int i = 0; i < AllPaths.Length; i++)
        {
            // Index 0 is this object's own transform, so drawing starts with the segment joining
            // entries 1 and 2.
            if (i > 1 && AllPaths[i] != transform)
            {
                int j = i - 1;

                Gizmos.DrawLine(AllPaths[j].position, AllPaths[i].position);
            }
        }

    }
}
