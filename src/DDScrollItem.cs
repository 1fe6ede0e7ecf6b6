using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 스크롤 목록 항목 공통 기반
/// </summary>
public abstract class DDScrollItem : MonoBehaviour
{
    /// <summary>
    /// 지금 구매 가능한 항목 표시 프레임
    /// </summary>
    [SerializeField]
    protected Image m_availableFrameImage;

    /// <summary>
    /// 보유한 항목 표시 프레임
    /// </summary>
    [SerializeField]
    protected Image m_gotFrameImage;

    public abstract void SetInfo(int idx);

    public abstract void RefreshAll();

    public abstract void Refresh();
}
