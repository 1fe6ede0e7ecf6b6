using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Stage settings: mission goal, map and waves in order.
/// </summary>
public class DDStageInfo
{
    #region public properties

    public MissionTypes MissionType
    {
        get;
        set;
    }

    // 스테이지 클리어 시간. 초 단위.
    public float MissionTime
    {
        get;
        set;
    }

    // MissionType 이 Distance Type 일 경우에만 사용함. 스테이지 클리어 거리.
    public float MissionDistance
    {
        get;
        set;
    }

    // MissionType 이 Count Type 일 경우에만 사용함. 라운드 당 나와야 할 적들의 숫자.
    public int MissionCount
    {
        get;
        set;
    }

    public StageMapTypes MapType
    {
        get;
        set;
    }

    /// <summary>
    /// Public field, so waves can also be added without AddWaveInfo.
    /// </summary>
    public List<DDWaveInfo> m_waveInfoList = new List<DDWaveInfo>();

    #endregion

    #region constructor

    public DDStageInfo()
    {

    }

    #endregion

    #region methods

    public void AddWaveInfo(DDWaveInfo info)
    {
        m_waveInfoList.Add(info);
    }

    public int GetWaveCount()
    {
        return m_waveInfoList.Count;
    }

    /// <summary>
    /// Returns null past the end; a negative index throws.
    /// </summary>
    public DDWaveInfo GetWaveInfo(int idx)
    {
        if (idx < GetWaveCount())
        {
            return m_waveInfoList[idx];
        }

        return null;
    }

    #endregion
}
