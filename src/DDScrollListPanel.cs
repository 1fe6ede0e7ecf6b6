using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 목록 팝업 공통 기반 (지원병, 코스튬, 펫, 미디어, PC방, 회사): Start에서 항목마다 한 줄을 만든다.
/// </summary>
public abstract class DDScrollListPanel : DDPopUpPanel
{
    [SerializeField]
    private Object m_scrollItemPrefab;

    [SerializeField]
    private Transform m_contentTransform;

    [SerializeField]
    protected Text m_titleText;

    /// <summary>
    /// 줄 수 (열거형의 TypeCount)
    /// </summary>
    protected abstract int ItemCount { get; }

    protected new void Start()
    {
        base.Start();

        for (int i = 0; i < ItemCount; ++i)
        {
            GameObject obj = (GameObject)Instantiate(m_scrollItemPrefab);
            obj.transform.SetParent(m_contentTransform);
            obj.transform.localScale = Vector3.one;
            obj.transform.localPosition = Vector3.zero;

            DDScrollItem scrollItem = obj.GetComponent<DDScrollItem>();
            scrollItem.SetInfo(i);
            scrollItem.RefreshAll();
        }
    }

    public override void Open()
    {
        base.Open();

        RefreshAll();
    }

    /// <summary>
    /// 제목과 보이는 모든 줄 갱신
    /// </summary>
    public override void RefreshAll()
    {
        m_titleText.text = DDLocalizationManager.GetText(GetType().Name.Substring(2) + ".Title");

        foreach (DDScrollItem scrollItem in GetComponentsInChildren<DDScrollItem>())
        {
            scrollItem.RefreshAll();
        }
    }
}
