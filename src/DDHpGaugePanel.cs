/*
 * Pools enemy HP gauges. GetEnemyHpGauge reuses the first inactive gauge in the list and activates
 * it. It instantiates a new gauge under this panel and adds it to the list only when no gauge is
 * free. Callers hand a gauge back by deactivating it.
 */
using UnityEngine;
using System.Collections.Generic;

public class DDHpGaugePanel : DDPanel
{
	public static DDHpGaugePanel Instance;
	
	[SerializeField]
	private Object m_enemyHpGaugePrefab;
	
	private List<DDGauge> m_enemyHpGaugeList = new List<DDGauge>();
	
	protected void Awake()
	{
		base.Awake();
		Instance = this;
	}

	public DDGauge GetEnemyHpGauge()
	{
		DDGauge gauge = null;
		
		for (int i = 0; i < m_enemyHpGaugeList.Count; ++i)
		{
			DDGauge tmp = m_enemyHpGaugeList[i];
			if (!tmp.gameObject.activeSelf)
			{
				gauge = tmp;
				gauge.ThisGameObject.SetActive(true);
				break;
			}
		}
		
		if (gauge == null)
		{
			GameObject obj = (GameObject)Instantiate(m_enemyHpGaugePrefab);
			if (obj != null)
			{
				obj.transform.SetParent(m_transform);
				obj.transform.localScale = Vector3.one;
				gauge = obj.GetComponent<DDGauge>();
				m_enemyHpGaugeList.Add(gauge);
			}
		}
		return gauge;
	}
}
