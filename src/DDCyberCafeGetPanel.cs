/*
 * Fills a congratulation pop-up for the cyber cafe that matches the player's current level. After
 * base.Open runs, the title gets the localized cafe name and the description gets that cafe's
 * earnings per second.
 */
using UnityEngine.UI;

/// <summary>
/// PC방 획득 축하 팝업 (가장 최근에 산 PC방)
/// </summary>
public class DDCyberCafeGetPanel : DDPopUpPanel
{
    public static DDCyberCafeGetPanel Instance;

    [UnityEngine.SerializeField]
    private Text m_titleText;

    [UnityEngine.SerializeField]
    private Text m_descText;

    protected new void Awake()
    {
        base.Awake();

        Instance = this;
    }

    public override void Open()
    {
        base.Open();

        // The level maps directly onto both the enum and the earnings list index, so level 2 shows
        // CyberCafe02 and list entry 2.
        CyberCafeTypes cafeType = (CyberCafeTypes)(int)DDPlayerData.CurrentCyberCafeLevel;
        m_titleText.text = string.Format(DDLocalizationManager.GetText("CyberCafeGetPanel.Title"), DDLocalizationManager.GetText("CyberCafe." + cafeType.ToString() + ".Name"));
        m_descText.text = string.Format(DDLocalizationManager.GetText("CyberCafePanel.ItemDesc"), DDUtil.GetKoreanAmountString(DDPlayerData.CyberCafeEarningPerSecList[(int)cafeType]));
    }

    public void OnOkButtonClicked()
    {
        Close();
    }
}
