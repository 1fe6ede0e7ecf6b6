/*
 * Shows a fill ratio and a current/max label. RefreshGauge clamps the ratio to 0..1 and uses 0
 * when max is not positive, so 150 of 100 fills completely and reads "150/100".
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 게이지
/// </summary>
public class DDGauge : MonoBehaviour
{
    [SerializeField]
    protected Image m_fillImage;

    [SerializeField]
    protected Text m_valueText;

    public GameObject ThisGameObject
    {
        get { return gameObject; }
    }

    /// <summary>
    /// 게이지 갱신 (최대값, 현재값)
    /// </summary>
    public void RefreshGauge(float maxValue, float currentValue)
    {
        m_fillImage.fillAmount = maxValue > 0 ? Mathf.Clamp(currentValue / maxValue, 0f, 1f) : 0f;
        m_valueText.text = currentValue.ToString() + "/" + maxValue.ToString();
    }
}
