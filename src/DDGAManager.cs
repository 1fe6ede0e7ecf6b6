/*
 * Wraps a Google Analytics component created from an inspector-assigned prefab and exposes it
 * through a static Instance. Every call does nothing when no prefab was assigned. Screen names get
 * a "/" prefix, and event categories and actions get "@" and "!" prefixes before being sent.
 */
using UnityEngine;

public class DDGAManager : MonoBehaviour {
	public static DDGAManager Instance;

	// インスペクタで割り当てる
	public Object googleAnalyticsPrefab;
	
	// 実体を保持
	protected GoogleAnalyticsV4 m_ga;
	
	//──────────────────────────────────────
	// 関数群
	//──────────────────────────────────────
	void Awake()
	{
		Instance = this;

		if (googleAnalyticsPrefab != null)
		{
			//prefabからの参照を保持する
			m_ga = (Instantiate(googleAnalyticsPrefab) as GameObject).GetComponent<GoogleAnalyticsV4>();
		}

		// Starting the session inside Awake means hits logged by other components during Start
		// already have a session.
		if (m_ga != null)
			m_ga.StartSession();
	}

	//* 画面の起動を見てもらう */
	public void LogScreen( GAScreenCodes screenCode )
	{
		// The enum member's name becomes the screen name, so renaming an enum member changes the
		// reported screen.
		LogScreen( screenCode.ToString() );
	}

	public void LogScreen(string name)
	{
		if (m_ga != null)
			m_ga.LogScreen( "/" + name );
	}

	//* 行動を見る */
	public void LogEvent(string category, string action, string eventLabel = "", long value = 0)
	{
		if (m_ga != null)
			m_ga.LogEvent("@" + category, "!" + action, eventLabel, value);
	}
	
	public void LogEvent( GACategoryCodes categoryCode, GAActionCodes actionCode, string eventLabel = "", long value = 0 )
	{
		if (m_ga != null)
			m_ga.LogEvent( "@" + categoryCode.ToString(), "!" + actionCode.ToString(), eventLabel, value );
	}

	public void LogItem(ItemHitBuilder builder)
	{
		if (m_ga != null)
			m_ga.LogItem(builder);
	}

	public void LogTransaction(TransactionHitBuilder builder)
	{
		if (m_ga != null)
			m_ga.LogTransaction(builder);
	}

	public void DispatchHits()
	{
		if (m_ga != null)
			m_ga.DispatchHits();
	}

	public void Dispose()
	{
		if (m_ga != null)
			m_ga.Dispose();
	}

	public void OnApplicationQuit()
	{
		// Ends the session on quit; Dispose is separate and runs only when called.
		if (m_ga != null)
			m_ga.StopSession();
	}
}
