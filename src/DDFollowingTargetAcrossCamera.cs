/*
 * Keeps this object over a target that the main camera renders while the object itself is seen
 * through another camera. That camera is found by name in Awake.
 */
using UnityEngine;

public class DDFollowingTargetAcrossCamera : MonoBehaviour
{
	[SerializeField] string m_targetCameraName;

	Camera m_targetCamera;
	Transform m_targetCameraTransform;

	Transform m_followingTargetTransform;

	GameObject m_gameObject;
	Transform m_transform;

	private void Awake()
	{
		m_gameObject = this.gameObject;
		m_transform = this.transform;

		m_targetCamera = GameObject.Find(m_targetCameraName).GetComponent<Camera>();
		if (m_targetCamera == null)
		{
			return;
		}
		m_targetCameraTransform = m_targetCamera.GetComponent<Transform>();
	}

	private void LateUpdate()
	{
		if (m_followingTargetTransform != null)
		{
			// Runs in LateUpdate, so the target has already moved this frame. The target's
			// main-camera screen point becomes a world point in the named camera, at the z
			// distance from that camera to the HP gauge panel.
			Vector3 screenPoint = Camera.main.WorldToScreenPoint(m_followingTargetTransform.position);
			m_transform.position = m_targetCamera.ScreenToWorldPoint(new Vector3(screenPoint.x, screenPoint.y, DDHpGaugePanel.Instance.ThisTransform.position.z - m_targetCameraTransform.position.z));
		}
	}

	public void SetTarget(Transform targetTransform)
	{
		m_followingTargetTransform = targetTransform;
	}
}
