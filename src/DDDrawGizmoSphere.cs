/*
 * Draws a wire or solid sphere of m_radius at the object's position, in the colour the base sets.
 */
using UnityEngine;

public class DDDrawGizmoSphere : DDDrawGizmo {
    [SerializeField]
    private float m_radius;
    
    protected override void DrawGizmo() {

        base.DrawGizmo();
            
        if (m_isWire) {
                Gizmos.DrawWireSphere(transform.position, m_radius);
        }
        else {
            Gizmos.DrawSphere(transform.position, m_radius);
        }
    }
}
