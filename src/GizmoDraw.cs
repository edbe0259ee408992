/*
 * Draws a sphere of radius scaleSize in gizmoColor at this object's position, shown only as a
 * Scene view gizmo.
 */
using UnityEngine;

public class GizmoDraw : MonoBehaviour
{
    public Color gizmoColor;
    public float scaleSize = 0.1f;
    //-------------------------------------------------------
    void OnDrawGizmos()
    {
        Gizmos.color = gizmoColor;
        Gizmos.DrawSphere(transform.position,scaleSize);
    }
    //-------------------------------------------------------
}
