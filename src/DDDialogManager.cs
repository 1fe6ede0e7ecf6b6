/*
 * Hands out dialog panels from two pools. It reuses the first panel whose GameObject is inactive;
 * otherwise it instantiates the prefab under this manager and adds the new panel to the pool. The
 * caller still has to open the panel it gets back.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 다이얼로그 관리: 닫힌 다이얼로그를 다시 쓰고, 모두 열려 있으면 프리팹에서 새로 만든다.
/// </summary>
public class DDDialogManager : MonoBehaviour
{
    public static DDDialogManager Instance;

    [SerializeField]
    private Object m_dialogPrefab;

    [SerializeField]
    private Object m_valueDialogPrefab;

    private List<DDDialogPanel> m_dialogList = new List<DDDialogPanel>();

    private List<DDValueDialogPanel> m_valueDialogList = new List<DDValueDialogPanel>();

    private void Awake()
    {
        Instance = this;
    }

    public DDDialogPanel GetDialog()
    {
        return GetPanel(m_dialogList, m_dialogPrefab);
    }

    public DDValueDialogPanel GetValueDialog()
    {
        return GetPanel(m_valueDialogList, m_valueDialogPrefab);
    }

    private T GetPanel<T>(List<T> panelList, Object prefab) where T : DDPopUpPanel
    {
        foreach (T panel in panelList)
        {
            // activeSelf ignores parent objects, so a panel counts as free as soon as its own
            // object is deactivated.
            if (!panel.gameObject.activeSelf)
            {
                return panel;
            }
        }

        GameObject go = (GameObject)Instantiate(prefab);
        go.transform.SetParent(transform);
        // The prefab's root object must carry a T component.
        T newPanel = go.GetComponent<T>();
        panelList.Add(newPanel);

        return newPanel;
    }
}
