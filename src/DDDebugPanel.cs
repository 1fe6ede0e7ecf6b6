/*
 * Debug panel that writes each part of the earning calculation into its own text field when asked.
 * The parts are base per-tap and per-second earnings, gear and costume bonus rates, booster rates,
 * and final totals.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Numerics;
using DG.Tweening;

public class DDDebugPanel : DDPanel
{
	[SerializeField] Text m_tapEarningText;
	[SerializeField] Text m_secEarningText;

	[SerializeField] Text m_tapBonusRateText;
	[SerializeField] Text m_secBonusRateText;

	[SerializeField] Text m_tapBoosterRateText;
	[SerializeField] Text m_secBoosterRateText;

	[SerializeField] Text m_finalTapEarningText;
	[SerializeField] Text m_finalSecEarningText;

	public static DDDebugPanel Instance;

	private void Awake()
	{
		// Registers the static instance and blanks every field, so each field stays empty until
		// its Show method is called.
		Instance = this;

		m_tapEarningText.text = string.Empty;
		m_secEarningText.text = string.Empty;

		m_tapBonusRateText.text = string.Empty;
		m_secBonusRateText.text = string.Empty;

		m_tapBoosterRateText.text = string.Empty;
		m_secBoosterRateText.text = string.Empty;

		m_finalTapEarningText.text = string.Empty;
		m_finalSecEarningText.text = string.Empty;
	}

	public void ShowTapEarning()
	{
		m_tapEarningText.text = "탭 기본(히어로) : " + DDPlayerData.HeroEarningPerTap.ToString();
	}

	public void ShowSecEarning()
	{
		m_secEarningText.text = "초 기본(서포터) : " + DDPlayerData.AllSupportersEarningPerSec.ToString();
	}

	public void ShowTapBonusRate()
	{
		// Rates are held as fractions and multiplied by 100 for display, so 0.25 shows as "25 %".
		m_tapBonusRateText.text = "탭 보너스 : " + (DDPlayerData.AllGearEffectRate * 100).ToString() + " %";
	}

	public void ShowSecBonusRate()
	{
		m_secBonusRateText.text = "초 보너스(코스츔) : " + (DDPlayerData.AllCostumeEffectRate * 100).ToString() + " %";
	}

	public void ShowTapBoosterRate()
	{
		m_tapBoosterRateText.text = "탭 부스터 : " + (DDMainScene.Instance.m_boosterAdditionalBonusRatePerTap * 100).ToString() + " %";
	}

	public void ShowSecBoosterRate()
	{
		m_secBoosterRateText.text = "초 부스터 : " + (DDMainScene.Instance.m_boosterAdditionalBonusRatePerSec * 100).ToString() + " %";
	}

	public void ShowFinalTapEarning()
	{
		// The final values are read from the main scene's own calculation, not recomputed here.
		m_finalTapEarningText.text = "탭 최종 : " + DDMainScene.Instance.GetFinalEarningPerTap().ToString();
	}

	public void ShowFinalSecEarning()
	{
		m_finalSecEarningText.text = "초 최종 : " + DDMainScene.Instance.GetFinalEarningPerSec().ToString();
	}
}
