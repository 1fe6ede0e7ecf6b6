/*
 * Plays the grade-up popup. Open blanks the texts, sets the icon for the current grade and starts
 * CoShow, which reveals the rest on timed waits. The close button is hidden and escape is blocked
 * until the sequence ends, 2.3 seconds in (0.8 + 0.5 + 0.5 + 0.5). The icon scale tween runs
 * alongside these waits and is not awaited.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class DDGradeUpPanel : DDPopUpPanel
{
	public static DDGradeUpPanel Instance;
	
	[SerializeField]
	private Image m_gradeIcon;
	
	[SerializeField]
	private iTween.EaseType m_appearEaseType;
	
	[SerializeField]
	private float m_appearTime;
	
	[SerializeField]
	private float m_appearDelayTime;
	
	[SerializeField]
	private GameObject m_closeButton;
	
	[SerializeField]
	private Text m_titleText;
	
	[SerializeField]
	private Text m_descText;
	
	[SerializeField]
	private Text m_nextDescText;
	
	[SerializeField]
	private Text m_closeButtonText;
	
	[SerializeField]
	private float m_appearStartScale;
	
	[SerializeField]
	private float m_appearEndScale;
	
	[SerializeField]
	private AudioClip m_successFx;
	
	protected void Awake()
	{
		base.Awake();
		Instance = this;
	}
	
	public override void Open()
	{
		base.Open();
		
		// Locks the panel while CoShow runs, and CoShow re-enables escape and the close button at
		// its end.
		m_isEscapable = false;
		m_closeButton.SetActive(false);
		
		m_titleText.text = DDLocalizationManager.GetText("GradeUpPanel.Title");
		
		m_descText.text = string.Empty;
		m_nextDescText.text = string.Empty;
		
		// IconGradeList is indexed by the grade's integer value, so it needs an entry for every
		// grade.
		m_gradeIcon.sprite = DDIconManager.Instance.IconGradeList[(int)DDPlayerData.CurrentGrade];
		
		StartCoroutine(CoShow());
	}
	
	private IEnumerator CoShow()
	{
		m_titleText.text = string.Format(DDLocalizationManager.GetText("GradeUpPanel.Title"),
			                             DDLocalizationManager.GetText("Grade.Grade" + DDPlayerData.CurrentGrade.ToString().PadLeft(2, '0') + ".Name"));
		
		DDSoundManager.Instance.PlayFx(m_successFx);
		
		// Stops any scale tween still running from an earlier open so that it cannot fight the
		// reset to the start scale.
		iTween.Stop(m_gradeIcon.gameObject);
		m_gradeIcon.transform.localScale = Vector3.one * m_appearStartScale;
		
		iTween.ScaleTo(m_gradeIcon.gameObject, iTween.Hash("scale", Vector3.one * m_appearEndScale, "islocal", true, "easetype", m_appearEaseType, "time", m_appearTime));
		yield return new WaitForSeconds(0.8f);
		
		yield return new WaitForSeconds(0.5f);
		m_descText.text = string.Format(DDLocalizationManager.GetText("GradeUpPanel.Desc"), DDPlayerData.GradeBoosterRate);
		
		yield return new WaitForSeconds(0.5f);
		// At max grade there is no next grade, so this line stays empty. Otherwise the key uses
		// the grade number plus one, padded to two digits, e.g. grade 3 gives Grade.Grade04.Name.
		if (!DDPlayerData.IsMaxGrade())
		{
			m_nextDescText.text = string.Format(DDLocalizationManager.GetText("GradeUpPanel.NextDesc"),
				                                DDLocalizationManager.GetText("Grade.Grade" + (((int)DDPlayerData.CurrentGrade) + 1).ToString().PadLeft(2, '0') + ".Name"),
				                                DDUpgradeDataManager.GetGradeInfo((int)DDPlayerData.CurrentGrade + 1).BoosterRate);
		}
		
		yield return new WaitForSeconds(0.5f);
		m_isEscapable = true;
		m_closeButton.SetActive(true);
		
		yield return null;
	}
}
