/*
 * Base for editor gizmos: DrawGizmo sets the colour and subclasses draw after calling it.
 * m_isOnlySelected picks whether drawing happens in OnDrawGizmos every time or in
 * OnDrawGizmosSelected only while the object is selected.
 */
using UnityEngine;

public class DDDrawGizmo : MonoBehaviour {
    [SerializeField]
    protected bool m_isWire = false;
    
    [SerializeField]
    protected bool m_isOnlySelected = false;
    
    [SerializeField]
    protected Color m_color = Color.white;
    
    protected virtual void DrawGizmo() {
        Gizmos.color = m_color;
    }
    
    void OnDrawGizmos() {
        if (!m_isOnlySelected) {
            DrawGizmo();
        }
    }

    void OnDrawGizmosSelected() {
        if (m_isOnlySelected) {
            DrawGizmo();
        }
    }
}
