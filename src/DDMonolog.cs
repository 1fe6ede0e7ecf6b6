/*
 * Shows a message for m_showTime seconds and then clears it. A new message stops the pending
 * clear, so each message gets the full duration.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class DDMonolog : MonoBehaviour {
	public static DDMonolog Instance;

	public float m_showTime = 1f;

	[SerializeField]
	private Text m_monologText;

	private void Awake() {
		Instance = this;
	}

	private void Start() {
		m_monologText.text = string.Empty;
	}

	public void ShowMonolog(string msg) {
		StopAllCoroutines();
		StartCoroutine(CoMonologShow(msg));
	}

	private IEnumerator CoMonologShow(string msg) {
		m_monologText.text = msg;
		yield return new WaitForSeconds(m_showTime);
		m_monologText.text = string.Empty;
	}
}
