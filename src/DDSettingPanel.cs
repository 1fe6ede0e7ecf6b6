using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 설정 팝업: 쿠폰, 클라우드 저장/불러오기, 문의 메일, 공식 카페
/// </summary>
public class DDSettingPanel : DDPopUpPanel
{
    public static DDSettingPanel Instance;

    [SerializeField]
    private Text m_titleText;

    protected new void Awake()
    {
        base.Awake();

        Instance = this;

        m_titleText.text = DDLocalizationManager.GetText("MainPanel.Setting");
    }

    public void OnCouponButtonClicked()
    {
        DDCouponPanel.Instance.Open();
    }

    public void OnCloudSaveButtonClicked()
    {
        DDMainScene.Instance.SaveToServer();
    }

    /// <summary>
    /// 하루 불러오기 횟수는 CoLoadFromServer가 세는 값으로 제한한다.
    /// </summary>
    public void OnCloudLoadButtonClicked()
    {
        if (PlayerPrefs.GetString("LastServerLoadDate", string.Empty) == DateTime.Now.ToString("yyyyMMdd")
            && PlayerPrefs.GetInt("LastServerLoadCountInOneDay", 0) >= DDGameManager.Instance.MaxServerLoadCountInOneDay)
        {
            DDDialogManager.Instance.GetDialog().Open(string.Empty, string.Format(DDLocalizationManager.GetText("DialogPanel.MaxServerLoadCount"), DDGameManager.Instance.MaxServerLoadCountInOneDay), DDLocalizationManager.GetText("Common.OK"), null, true);
            return;
        }

        DDMainScene.Instance.LoadFromServer();
    }

    public void OnContactButtonClicked()
    {
        DDMailManager.SendMail(DDGameManager.Instance.ContactEmailAddress, DDLocalizationManager.GetText("SettingPanel.ContactSubject"), DDLocalizationManager.GetText("SettingPanel.ContactBody"));
    }

    public void OnCafeButtonClicked()
    {
        Application.OpenURL(DDGameManager.Instance.CafeAddress);
    }
}
