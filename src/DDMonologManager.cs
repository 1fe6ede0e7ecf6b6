/*
 * Counts taps and time to pace random monologs. A monolog is shown only after more than
 * m_minTapCount calls and m_minMonologIntervalTime seconds; both counters then reset.
 */
using UnityEngine;

public class DDMonologManager : MonoBehaviour {
	public static DDMonologManager Instance;

	[SerializeField]
	private float m_minMonologIntervalTime = 5f;
	[SerializeField]
	private int m_minTapCount = 30;
	[SerializeField]
	private int m_monologCount;

	private float m_remainMonologIntervalTime;
	private float m_remainTapCount;

	private void Awake() {
		Instance = this;
	}

	private void Start() {
		m_remainMonologIntervalTime = m_minMonologIntervalTime;
		m_remainTapCount = m_minTapCount;
	}

	private void Update() {
		m_remainMonologIntervalTime -= Time.deltaTime;
	}

	public void CheckMonolog() {
		m_remainTapCount--;
		if(m_remainTapCount < 0 && m_remainMonologIntervalTime < 0) {
			// The key is chosen from 0 to m_monologCount - 1 and padded to two digits, such as
			// "Monolog.07". With m_minTapCount 30, the 31st call is the first one that can show a
			// monolog.
			DDMonolog.Instance.ShowMonolog(DDLocalizationManager.GetText("Monolog." + UnityEngine.Random.Range(0, m_monologCount).ToString().PadLeft(2, '0')));
			m_remainTapCount = m_minTapCount;
			m_remainMonologIntervalTime = m_minMonologIntervalTime;
		}
	}
}
