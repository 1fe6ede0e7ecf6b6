/*
 * Drives a popup that shows a title and message with either a Yes/No pair or a single OK button,
 * on top of DDPopUpPanel's open and close. Each Open overload calls the base Open, fills the
 * labels, picks which buttons are active and replaces all stored callbacks. Each click handler
 * runs its callback, disables its button, plays its sound through DDSoundManager and closes the
 * panel. Yes and OK skip closing when the last Open passed autoCloseWhenYes as false.
 */
using System;

using UnityEngine;
using UnityEngine.UI;

public class DDDialogPanel : DDPopUpPanel {
    [SerializeField]
    private Text m_titleText;
    [SerializeField]
    private Text m_contentText;
    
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
    
    /// <summary>
    /// Set by each Open and read by both the Yes and OK handlers.
    /// </summary>
    private bool m_autoCloseWhenYes = true;

    private Action OnYes;
    private Action OnNo;
    private Action OnOk;
    
    protected void Awake() {
        base.Awake();
    }

    public void Open(
        string title,
        string content, 
        string yesMsg, 
        Action yesMethod, 
        string noMsg, 
        Action noMethod = null,
        bool autoCloseWhenYes = true) {

        base.Open ();

        // Title and button labels are null-checked as optional; the content text and all three
        // buttons must be assigned or these calls throw.
        if (m_titleText != null) {
            m_titleText.text = title;    
        }
        
        m_contentText.text = content;
        
        if (m_yesText != null) {
            m_yesText.text = yesMsg;
        }
        if (m_noText != null) {
            m_noText.text = noMsg;
        }
        if (m_okText != null) {
            m_okText.text = string.Empty;
        }

        m_yesButton.gameObject.SetActive(true);
        m_noButton.gameObject.SetActive(true);
        m_okButton.gameObject.SetActive(false);

        m_yesButton.interactable = true;
        m_noButton.interactable = true;
        
        m_autoCloseWhenYes = autoCloseWhenYes;

        // All three callbacks are cleared so one left over from an earlier OK-style dialog cannot
        // fire.
        OnYes = null;
        OnNo = null;
        OnOk = null;

        OnYes = yesMethod;

        // Without noMethod, OnNo stays null and No only plays its sound and closes.
        if (noMethod != null) {
            OnNo = noMethod;
        }
    }

    public void Open(
        string title,
        string content,
        string okMsg,
        Action okMethod = null,
        bool autoCloseWhenYes = true) {

        base.Open ();

        if (m_titleText != null) {
            m_titleText.text = title;    
        }
        
        m_contentText.text = content;

        if (m_yesText != null) {
            m_yesText.text = string.Empty;
        }
        if (m_noText != null) {
            m_noText.text = string.Empty;
        }
        if (m_okText != null) {
            m_okText.text = okMsg;
        }
        
        m_yesButton.gameObject.SetActive(false);
        m_noButton.gameObject.SetActive(false);
        m_okButton.gameObject.SetActive(true);

        m_okButton.interactable = true;
        
        m_autoCloseWhenYes = autoCloseWhenYes;

        OnYes = null;
        OnNo = null;
        OnOk = null;

        OnOk = okMethod;
    }

    public void OnYesButtonClicked() {
        if (OnYes != null) {
            OnYes();
        }
        
        // Stays disabled until the next Open sets it interactable again, so with auto-close off a
        // second click is blocked.
        m_yesButton.interactable = false;
        
        DDSoundManager.Instance.PlayFx(m_yesFx);

        if (m_autoCloseWhenYes) {
            Close();   
        }
    }

    public void OnNoButtonClicked() {
        if (OnNo != null) {
            OnNo();
        }
        
        m_noButton.interactable = false;
        
        DDSoundManager.Instance.PlayFx(m_noFx);
        
        Close();
    }

    public void OnOkButtonClicked() {
        if (OnOk != null) {
            OnOk();
        }

        m_okButton.interactable = false;

        DDSoundManager.Instance.PlayFx(m_okFx);

        if (m_autoCloseWhenYes) {
            Close();   
        }
    }
}
