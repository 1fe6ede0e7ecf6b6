/*
 * Actor info for an enemy, adding a string id and an enemy code to the inherited HP and attack
 * power.
 */
using CodeStage.AntiCheat.ObscuredTypes;

public class DDEnemyInfo : DDActorInfo
{
    #region public properties

    public string EnemyId
    {
        get;
        set;
    }

    public EnemyCodes EnemyCode
    {
        get;
        set;
    }

    #endregion

    #region constructor

    public DDEnemyInfo()
    {

    }

    #endregion

    #region methods

    #endregion
}
