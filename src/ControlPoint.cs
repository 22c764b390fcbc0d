/*
 * Draws an editor gizmo for the object's position and local axes. It draws a black sphere of
 * radius 0.2 × gizmoSize, then blue, green and red arrows along forward, up and right, each
 * gizmoSize long. Each arrowhead is four lines from the tip back to 0.8 of the length, spread 0.2
 * × gizmoSize along the other two axes.
 */
using System;
using UnityEngine;
[Serializable]
public class ControlPoint : MonoBehaviour
{
    /// <summary>
    /// Scales the whole gizmo: 0.5 gives a sphere of radius 0.1 and arrows 0.5 long whose heads
    /// start at 0.4.
    /// </summary>
    public float gizmoSize;
    public ControlPoint()
    {
        gizmoSize = 0.5f;
    }

    public virtual void OnDrawGizmos()
    {
        Gizmos.color = Color.black;
        Gizmos.DrawSphere(transform.position, 0.2f * gizmoSize);
        Gizmos.color = Color.blue;
        Gizmos.DrawLine(transform.position, transform.position + transform.forward * gizmoSize * 1);
        // These four head lines form a four-sided point, each ending 0.8 along the shaft and 0.2
        // off it.
        Gizmos.DrawLine(transform.position + transform.forward * gizmoSize * 1, transform.position + transform.forward * gizmoSize * 0.8f + transform.up * gizmoSize * 0.2f);
        Gizmos.DrawLine(transform.position + transform.forward * gizmoSize * 1, transform.position + transform.forward * gizmoSize * 0.8f + transform.up * gizmoSize * -0.2f);
        Gizmos.DrawLine(transform.position + transform.forward * gizmoSize * 1, transform.position + transform.forward * gizmoSize * 0.8f + transform.right * gizmoSize * 0.2f);
        Gizmos.DrawLine(transform.position + transform.forward * gizmoSize * 1, transform.position + transform.forward * gizmoSize * 0.8f + transform.right * gizmoSize * -0.2f);
        Gizmos.color = Color.green;
        // The up arrow is built like the forward one, with its head lines spread along forward and
        // right.
        Gizmos.DrawLine(transform.position, transform.position + transform.up * gizmoSize);
        Gizmos.DrawLine(transform.position + transform.up * gizmoSize * 1, transform.position + transform.up * gizmoSize * 0.8f + transform.forward * gizmoSize * 0.2f);
        Gizmos.DrawLine(transform.position + transform.up * gizmoSize * 1, transform.position + transform.up * gizmoSize * 0.8f + transform.forward * gizmoSize * -0.2f);
        Gizmos.DrawLine(transform.position + transform.up * gizmoSize * 1, transform.position + transform.up * gizmoSize * 0.8f + transform.right * gizmoSize * 0.2f);
        Gizmos.DrawLine(transform.position + transform.up * gizmoSize * 1, transform.position + transform.up * gizmoSize * 0.8f + transform.right * gizmoSize * -0.2f);
        Gizmos.color = Color.red;
        Gizmos.DrawLine(transform.position, transform.position + transform.right * gizmoSize);
        Gizmos.DrawLine(transform.position + transform.right * gizmoSize * 1, transform.position + transform.right * gizmoSize * 0.8f + transform.up * gizmoSize * 0.2f);
        Gizmos.DrawLine(transform.position + transform.right * gizmoSize * 1, transform.position + transform.right * gizmoSize * 0.8f + transform.up * gizmoSize * -0.2f);
        Gizmos.DrawLine(transform.position + transform.right * gizmoSize * 1, transform.position + transform.right * gizmoSize * 0.8f + transform.forward * gizmoSize * 0.2f);
        Gizmos.DrawLine(transform.position + transform.right * gizmoSize * 1, transform.position + transform.right * gizmoSize * 0.8f + transform.forward * gizmoSize * -0.2f);
        Gizmos.color = Color.green;
    }
}
