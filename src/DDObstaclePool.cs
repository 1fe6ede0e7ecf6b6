/*
 * Obstacle pool keyed by ObstacleCode string. Each resource at the path must be a GameObject with
 * a DDObstacle component.
 */
using UnityEngine;

public class DDObstaclePool : DDThingPool {
	public static DDObstaclePool Instance;

	protected void Awake() {
		base.Awake();

		Instance = this;
	}

	protected override void PreloadPrefabs(string path) {
		m_prefabDict.Clear();

		Object[] prefabObjects = Resources.LoadAll(path);
		foreach(Object prefab in prefabObjects) {
			ObstacleCodes obstacleCode = ((GameObject)prefab).GetComponent<DDObstacle>().ObstacleCode;
			// Only the first prefab found for each code is kept.
			if(m_prefabDict.ContainsKey(obstacleCode.ToString()))
				continue;

			m_prefabDict.Add(obstacleCode.ToString(), prefab);
		}
	}

	/// <summary>
	/// Reuses an inactive pooled obstacle with the same code and activates it; otherwise it
	/// instantiates the preloaded prefab and adds it to the pool. A code with no preloaded prefab
	/// makes the dictionary lookup throw.
	/// </summary>
	public DDObstacle GetObstacle(ObstacleCodes obstacleCode) {
		DDObstacle obstacle = null;
		for(int i = 0; i < m_thingList.Count; i++) {
			DDObstacle obj = (DDObstacle)m_thingList[i];
			if(obj.ObstacleCode == obstacleCode && obj.gameObject.activeSelf == false) {
				obstacle = obj;
				obstacle.ThisGameObject.SetActive(true);
				break;
			}
		}
		if(obstacle == null) {
			GameObject go = (GameObject)Instantiate(m_prefabDict[obstacleCode.ToString()]);
			if(go != null) {
				obstacle = go.GetComponent<DDObstacle>();
				m_thingList.Add(obstacle);
			}
		}

		return obstacle;
	}
}
