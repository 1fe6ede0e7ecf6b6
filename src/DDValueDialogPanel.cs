/*
 * Popup that shows a currency icon, an amount and a message in one of two modes: yes/no or
 * OK-only. The yes/no Open shows the yes and no buttons, hides OK and stores the yes action and an
 * optional no action. The OK Open shows only OK and stores its action; the int overload forwards
 * to it. Each Open clears all three actions first, so actions from an earlier opening never fire.
 * Each button handler runs its stored action if set, plays its sound, then closes the popup.
 */
using System;
using UnityEngine;

using UnityEngine.UI;
using System.Threading;using CodeStage.AntiCheat.ObscuredTypes;

public class DDValueDialogPanel : DDPopUpPanel
{
    [SerializeField]
    private Text m_contentText;

    [SerializeField]
    private GameObject m_backLight;

    [SerializeField]
    private Image m_currencyIcon;

    [SerializeField]
    private Sprite[] m_currencySpriteList;

    [SerializeField]
    private Text m_valueText;

    [SerializeField]
    private Button m_yesButton;

    [SerializeField]
    private Button m_noButton;

    [SerializeField]
    private Button m_okButton;


    [SerializeField]
    private Text m_yesText;

    [SerializeField]
    private Text m_noText;

    [SerializeField]
    private Text m_okText;


    [SerializeField]
    private AudioClip m_yesFx;

    [SerializeField]
    private AudioClip m_noFx;

    [SerializeField]
    private AudioClip m_okFx;

    [SerializeField]
    private ParticleSystem[] m_rewardParticleList;

    #region private properties

    private Action OnYes;

    private Action OnNo;

    private Action OnOk;

    #endregion

    #region methods

    protected void Awake()
    {
        base.Awake();
    }

	public void Open(CurrencyTypes currencyType, int value, bool showEffect, string content, string yesMsg, Action yesMethod, string noMsg, Action noMethod = null)
    {
        base.Open();

        if (m_backLight != null)
        {
            if (showEffect)
            {
                m_backLight.SetActive(true);
            }
            else
            {
                m_backLight.SetActive(false);
            }
        }

        // Particles play only when an effect is requested. This class does not stop them.
        if (m_rewardParticleList != null && showEffect)
        {
            for (int i = 0; i < m_rewardParticleList.Length; i++)
            {
                m_rewardParticleList[i].Play();
            }
        }

        m_contentText.text = content;

        // The currency enum value is used as an index into the sprite array, so the array order
        // must follow the enum. For example, enum value 2 picks the third sprite.
        m_currencyIcon.sprite = m_currencySpriteList[(int) currencyType];

        m_valueText.text = value.ToString();

        if (m_yesText != null)
        {
            m_yesText.text = yesMsg;
        }

        if (m_noText != null)
        {
            m_noText.text = noMsg;
        }

        // The OK label is blanked, since the OK button is hidden in this mode.
        if (m_okText != null)
        {
            m_okText.text = string.Empty;
        }

        m_yesButton.gameObject.SetActive(true);

        m_noButton.gameObject.SetActive(true);

        m_okButton.gameObject.SetActive(false);

        OnYes = null;

        OnNo = null;

        OnOk = null;

        OnYes = yesMethod;

        // When no action is given, OnNo stays null, so No only plays its sound and closes.
        if (noMethod != null)
        {
            OnNo = noMethod;
        }
    }

	public void Open(CurrencyTypes currencyType, int value, bool showEffect, string content, string okMsg, Action okMethod = null)
	{
        // The int becomes plain ToString text; for example 1500 shows as "1500" without
        // separators.
        Open(currencyType, value.ToString(), showEffect, content, okMsg, okMethod);
	}

    public void Open(CurrencyTypes currencyType, string valueText, bool showEffect, string content, string okMsg, Action okMethod = null)
    {
        base.Open();

        if (m_backLight != null)
        {
            if (showEffect)
            {
                m_backLight.SetActive(true);
            }
            else
            {
                m_backLight.SetActive(false);
            }
        }

        if (m_rewardParticleList != null && showEffect)
        {
            for (int i = 0; i < m_rewardParticleList.Length; i++)
            {
                m_rewardParticleList[i].Play();
            }
        }

        m_contentText.text = content;

        m_currencyIcon.sprite = m_currencySpriteList[(int) currencyType];

        m_valueText.text = valueText;

        if (m_yesText != null)
        {
            // The yes and no labels are blanked, since those buttons are hidden in OK mode.
            m_yesText.text = string.Empty;
        }

        if (m_noText != null)
        {
            m_noText.text = string.Empty;
        }

        if (m_okText != null)
        {
            m_okText.text = okMsg;
        }

        m_yesButton.gameObject.SetActive(false);

        m_noButton.gameObject.SetActive(false);

        m_okButton.gameObject.SetActive(true);

        OnYes = null;

        OnNo = null;

        OnOk = null;

        OnOk = okMethod;
    }

    public void OnYesButtonClicked()
    {
        // The action runs before the sound and Close.
        if (OnYes != null)
        {
            OnYes();
        }

        DDSoundManager.Instance.PlayFx(m_yesFx);

        Close();
    }

    public void OnNoButtonClicked()
    {
        // The no action is optional, so this may only play the sound and close.
        if (OnNo != null)
        {
            OnNo();
        }

        DDSoundManager.Instance.PlayFx(m_noFx);

        Close();
    }

    public void OnOkButtonClicked()
    {
        // OK mode may be opened without an action; then the button only plays its sound and
        // closes.
        if (OnOk != null)
        {
            OnOk();
        }

        DDSoundManager.Instance.PlayFx(m_okFx);

        Close();
    }

    #endregion
}
