/*
 * Holds one achievement's check type and its level list, which starts empty rather than null.
 */
using System.Collections.Generic;

/// <summary>
/// 업적 정보
/// </summary>
public class DDAchievementInfo
{
    public AchievementCheckTypes CheckType { get; set; }

    public List<DDAchievementLevelInfo> LevelInfoList { get; set; } = new List<DDAchievementLevelInfo>();
}
