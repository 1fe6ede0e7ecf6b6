/*
 * Ordered list of a chapter's stages, filled with AddStageInfo and read by index.
 */
using System.Collections.Generic;

public class DDChapterInfo
{
    // 스테이지 정보 리스트
    protected List<DDStageInfo> m_stageInfoList = new List<DDStageInfo>();

    public DDChapterInfo()
    {

    }

    public void Clear()
    {
        m_stageInfoList.Clear();
    }

    public void AddStageInfo(DDStageInfo info)
    {
        m_stageInfoList.Add(info);
    }

    public DDStageInfo GetStageInfo(int stageIdx)
    {
        // An index at or past the stage count returns null.
        if (stageIdx < GetStageCount())
        {
            return m_stageInfoList[stageIdx];
        }

        return null;
    }

    public int GetStageCount()
    {
        return m_stageInfoList.Count;
    }
}
