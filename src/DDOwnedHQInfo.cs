/*
 * Upgrade levels of the owned HQ for HP, cool time and attack power, each an int starting at zero.
 */
using UnityEngine;

using CodeStage.AntiCheat.ObscuredTypes;

public class DDOwnedHQInfo
{
    #region public properties

    public int HpLevel
    {
        get;
        set;
    }

    public int CoolTimeLevel
    {
        get;
        set;
    }

    public int AttackPowerLevel
    {
        get;
        set;
    }

    #endregion

    #region constructor

    public DDOwnedHQInfo()
    {
    }

    #endregion
}
