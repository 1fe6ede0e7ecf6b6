using System.Collections.Generic;

// 웨이브 그룹 정보
public class DDWaveGroupInfo
{
    #region public properties

    // 이 웨이브 그룹에 진입한 뒤 웨이브가 시작되기 시작하는 지점
    public float m_launchingDistance;

    // 이 웨이브 그룹에서 적들이 출현하는 구간이 좌로 또는 우로 확장되는 폭.
    public float m_areaWidth;

    public List<DDWaveInfo> m_waveInfoList = new List<DDWaveInfo>();

    #endregion

    #region constructor

    public DDWaveGroupInfo()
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
