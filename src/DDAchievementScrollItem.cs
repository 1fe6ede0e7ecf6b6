using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One row of the achievement list: the current value, the goal and reward of the next level, and
/// a reward button while that goal is reached.
/// </summary>
public class DDAchievementScrollItem : DDScrollItem
{
	AchievementTypes m_achievementType;

	[SerializeField] Text m_titleText;
	[SerializeField] Text m_descText;
	[SerializeField] Button m_rewardButton;
	[SerializeField] Text m_rewardButtonText;

	[SerializeField] AudioClip m_successFx;

	public override void SetInfo(int idx)
	{
		m_achievementType = (AchievementTypes)idx;
	}

	public override void RefreshAll()
	{
		m_titleText.text = DDLocalizationManager.GetText("Achievement." + m_achievementType.ToString() + ".Name");

		// 모두 보상받은 경우
		if (DDPlayerData.IsAllRewardedAchievement(m_achievementType))
		{
			m_descText.text = string.Format(DDLocalizationManager.GetText("AchievementPanel.Value"), DDPlayerData.CurrentAchievedValue(m_achievementType));
			m_rewardButtonText.text = DDLocalizationManager.GetText("AchievementPanel.Done");
		}
		else
		{
			DDAchievementLevelInfo levelInfo = DDAchievementDataManager.GetAchievmentInfo(m_achievementType).LevelInfoList[DDPlayerData.NextAchievementRewardLevel(m_achievementType)];
			m_descText.text = string.Format(DDLocalizationManager.GetText("AchievementPanel.Goal"), DDPlayerData.CurrentAchievedValue(m_achievementType), levelInfo.GoalValue);
			m_rewardButtonText.text = string.Format(DDLocalizationManager.GetText("AchievementPanel.Reward"), levelInfo.RewardValue);
		}

		Refresh();
	}

	public override void Refresh()
	{
		bool rewardable = DDPlayerData.IsAchievementRewardable(m_achievementType);

		m_rewardButton.interactable = rewardable;
		m_availableFrameImage.enabled = rewardable;
		m_gotFrameImage.enabled = DDPlayerData.IsAllRewardedAchievement(m_achievementType);
	}

	/// <summary>
	/// Relies on the button's state: Refresh lets it be pressed only when the goal is reached.
	/// </summary>
	public void OnRewardButtonClicked()
	{
		int rewardValue = DDPlayerData.RewardAchievement(m_achievementType);
		DDPlayerData.SaveToPrefs();

		DDDialogManager.Instance.GetValueDialog().Open(CurrencyTypes.Gem, "x " + rewardValue.ToString() + " " + DDLocalizationManager.GetText("Common.CountUnit"), true,
			DDLocalizationManager.GetText("AchievementPanel.Rewarded"), DDLocalizationManager.GetText("Common.OK"), null);
		DDMainPanel.Instance.ShowAchievementNoticeMark(DDPlayerData.IsAchievementRewardable());
		DDMainScene.Instance.RefreshAllUI();
		DDAchievementPanel.Instance.RefreshAll();

		DDSoundManager.Instance.PlayFx(m_successFx);
	}
}
