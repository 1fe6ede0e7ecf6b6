using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 떠오르는 텍스트 (예: "+1만"): 출발하면 보이고 수명이 다하면 꺼진다.
/// </summary>
public class DDTextSign : DDThing
{
    [SerializeField]
    private Text m_text;

    [SerializeField]
    private float m_lifeTime = 0.5f;

    public void TakeOff(string text)
    {
        m_text.text = text;

        base.TakeOff();

        Invoke("Hide", m_lifeTime);
    }

    private void Hide()
    {
        gameObject.SetActive(false);
    }
}
