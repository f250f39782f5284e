/*
 * Draws a green rectangle gizmo in the Scene view, centred on thisTrans and 10 units ahead of it
 * along z. The rectangle is 21.32 units wide (x ±10.66) and 12 units tall (y ±6), so the framed
 * area can be seen while editing; thisTrans must be assigned in the Inspector.
 */
using UnityEngine;

public class Camera2DPlane : MonoBehaviour {
    public Transform thisTrans;

    void OnDrawGizmos()
    {
        Gizmos.color = Color.green;
        // The top and bottom edges come first, at y +6 and y −6. The left and right edges follow,
        // at x −10.66 and x +10.66.
        Gizmos.DrawLine(new Vector3(thisTrans.position.x - 10.66f, thisTrans.position.y + 6f, thisTrans.position.z + 10f), new Vector3(thisTrans.position.x + 10.66f, thisTrans.position.y + 6f, thisTrans.position.z + 10f));
        Gizmos.DrawLine(new Vector3(thisTrans.position.x - 10.66f, thisTrans.position.y - 6f, thisTrans.position.z + 10f), new Vector3(thisTrans.position.x + 10.66f, thisTrans.position.y - 6f, thisTrans.position.z + 10f));

        Gizmos.DrawLine(new Vector3(thisTrans.position.x - 10.66f, thisTrans.position.y + 6f, thisTrans.position.z + 10f), new Vector3(thisTrans.position.x - 10.66f, thisTrans.position.y - 6f, thisTrans.position.z + 10f));
        Gizmos.DrawLine(new Vector3(thisTrans.position.x + 10.66f, thisTrans.position.y + 6f, thisTrans.position.z + 10f), new Vector3(thisTrans.position.x + 10.66f, thisTrans.position.y - 6f, thisTrans.position.z + 10f));
    }
}
