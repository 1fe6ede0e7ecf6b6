using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 팝업 패널 공통 기반: 닫힌 상태로 시작하고, 열린 순서대로 쌓인다.
/// </summary>
public class DDPopUpPanel : DDPanel
{
    /// <summary>
    /// 열린 팝업 목록 (마지막이 맨 위)
    /// </summary>
    private static List<DDPopUpPanel> m_openedPopUpList = new List<DDPopUpPanel>();

    /// <summary>
    /// 뒤로 가기 키로 닫을 수 있는지 여부
    /// </summary>
    protected bool m_isEscapable = true;

    protected new void Awake()
    {
        base.Awake();

        gameObject.SetActive(false);
    }

    /// <summary>
    /// 맨 위에 열린 팝업 (없으면 null)
    /// </summary>
    public static DDPopUpPanel TopPopUp
    {
        get
        {
            m_openedPopUpList.RemoveAll(popup => popup == null || !popup.isActiveAndEnabled);
            return m_openedPopUpList.Count > 0 ? m_openedPopUpList[m_openedPopUpList.Count - 1] : null;
        }
    }

    public bool IsEscapable
    {
        get { return m_isEscapable; }
    }

    /// <summary>
    /// 팝업 열기
    /// </summary>
    public virtual void Open()
    {
        m_openedPopUpList.Remove(this);
        m_openedPopUpList.Add(this);

        Activate();
    }

    /// <summary>
    /// 팝업 닫기 (이미 닫힌 경우에도 안전)
    /// </summary>
    public void Close()
    {
        m_openedPopUpList.Remove(this);

        Deactivate();
    }
}
