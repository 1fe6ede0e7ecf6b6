/*
 * Reads achievement definitions from a JSON text resource on the first GetAchievmentInfo call and
 * keeps them in a list indexed by AchievementTypes value. LoadData may also be called directly
 * with JSON text, which replaces whatever list was held.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 업적 데이터: 처음 사용할 때 리소스에서 업적별 확인 방식과 단계별 목표/보상을 읽는다.
/// </summary>
public static class DDAchievementDataManager
{
    private const string m_dataPath = "Data/achievement_data";

    private static List<DDAchievementInfo> m_achievementInfoList;

    public static DDAchievementInfo GetAchievmentInfo(AchievementTypes achievementType)
    {
        if (m_achievementInfoList == null)
        {
            LoadData(((TextAsset)Resources.Load(m_dataPath)).text);
        }

        // The cast index works because LoadData adds entries in enum order from 0 to TypeCount -
        // 1.
        return m_achievementInfoList[(int)achievementType];
    }

    /// <summary>
    /// 업적 타입 이름을 키로, CheckType과 Level 목록({GoalValue, RewardValue})을 읽는다.
    /// </summary>
    public static void LoadData(string data)
    {
        Hashtable dataHash = (Hashtable)DDMiniJSON.JsonDecode(data);
        m_achievementInfoList = new List<DDAchievementInfo>();

        for (int i = 0; i < (int)AchievementTypes.TypeCount; ++i)
        {
            // Each type's entry is looked up by its enum name, for example TotalTapCount, so the
            // data must hold one entry per name.
            Hashtable achievementHash = (Hashtable)dataHash[((AchievementTypes)i).ToString()];

            DDAchievementInfo info = new DDAchievementInfo();
            info.CheckType = (AchievementCheckTypes)System.Enum.Parse(typeof(AchievementCheckTypes), achievementHash["CheckType"].ToString());

            foreach (Hashtable levelHash in (ArrayList)achievementHash["Level"])
            {
                DDAchievementLevelInfo levelInfo = new DDAchievementLevelInfo();
                // Values go through ToString because the JSON reader yields long or double;
                // RewardValue must also fit in an int.
                levelInfo.GoalValue = long.Parse(levelHash["GoalValue"].ToString());
                levelInfo.RewardValue = int.Parse(levelHash["RewardValue"].ToString());
                info.LevelInfoList.Add(levelInfo);
            }

            m_achievementInfoList.Add(info);
        }
    }
}
