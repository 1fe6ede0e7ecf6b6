/*
 * Owned hero record: its actor code plus five ability levels stored as ObscuredInt.
 */
using UnityEngine;

using CodeStage.AntiCheat.ObscuredTypes;


// 보유 중인 히어로 정보
public class DDOwnedHeroInfo
{
    #region public properties

    public ActorCodes ActorCode
    {
        get;
        set;
    }

    /// <summary>
    /// The getter returns this array itself, so callers change the levels in place.
    /// </summary>
    private ObscuredInt[] m_abilityLevelList = new ObscuredInt[5];
    public ObscuredInt[] AbilityLevelList
    {
        get
        {
            return m_abilityLevelList;
        }
    }

    #endregion

    #region constructor

    public DDOwnedHeroInfo()
    {
    }

    #endregion
}
