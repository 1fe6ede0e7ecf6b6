/*
 * Shows the combo count as text such as "5 COMBO", then uses the inherited Show to display it and
 * hide it again; other code reaches it through Instance.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 콤보 카운트 표시
/// </summary>
public class DDComboSign : DDFadeSign
{
    public static DDComboSign Instance;

    [SerializeField]
    private Text m_comboText;

    protected new void Awake()
    {
        base.Awake();

        Instance = this;
    }

    public void ShowComboSign(int comboCount)
    {
        m_comboText.text = comboCount.ToString() + " COMBO";

        Show();
    }
}
