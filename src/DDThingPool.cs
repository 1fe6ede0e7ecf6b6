using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 객체 풀 공통 기반: 리소스 경로의 프리팹을 이름으로 등록하고, 꺼진 사본을 다시 쓴다.
/// </summary>
public class DDThingPool : MonoBehaviour
{
    /// <summary>
    /// 프리팹 리소스 경로
    /// </summary>
    [SerializeField]
    protected string m_prefabPath;

    protected Dictionary<string, Object> m_prefabDict = new Dictionary<string, Object>();

    protected List<DDThing> m_thingList = new List<DDThing>();

    protected void Awake()
    {
        PreloadPrefabs(m_prefabPath);
    }

    /// <summary>
    /// 프리팹 로드 (프리팹 이름이 키)
    /// </summary>
    protected virtual void PreloadPrefabs(string path)
    {
        m_prefabDict.Clear();

        foreach (Object prefab in Resources.LoadAll(path))
        {
            if (!m_prefabDict.ContainsKey(prefab.name))
                m_prefabDict.Add(prefab.name, prefab);
        }
    }

    /// <summary>
    /// 키에 맞는 꺼진 사본을 켜서 돌려주고, 없으면 새로 만든다.
    /// </summary>
    protected DDThing GetThing(string key)
    {
        for (int i = 0; i < m_thingList.Count; i++)
        {
            if (m_thingList[i].name == key && !m_thingList[i].ThisGameObject.activeSelf)
            {
                m_thingList[i].ThisGameObject.SetActive(true);
                return m_thingList[i];
            }
        }

        GameObject go = (GameObject)Instantiate(m_prefabDict[key]);
        go.transform.SetParent(transform);
        DDThing thing = go.GetComponent<DDThing>();
        m_thingList.Add(thing);

        return thing;
    }
}
