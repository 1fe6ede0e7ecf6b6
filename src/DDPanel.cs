using UnityEngine;

/// <summary>
/// 패널 공통 기반
/// </summary>
public class DDPanel : MonoBehaviour
{
    /// <summary>
    /// 패널 트랜스폼
    /// </summary>
    protected Transform m_transform;

    public Transform ThisTransform
    {
        get { return m_transform; }
    }

    protected void Awake()
    {
        m_transform = transform;
    }

    protected void Start()
    {
    }

    /// <summary>
    /// 전체 갱신
    /// </summary>
    public virtual void RefreshAll()
    {
        Refresh();
    }

    /// <summary>
    /// 갱신
    /// </summary>
    public virtual void Refresh()
    {
    }

    /// <summary>
    /// 패널 표시
    /// </summary>
    public virtual void Activate()
    {
        gameObject.SetActive(true);
    }

    /// <summary>
    /// 패널 숨김 (이미 숨겨진 경우에도 안전)
    /// </summary>
    public virtual void Deactivate()
    {
        gameObject.SetActive(false);
    }
}
