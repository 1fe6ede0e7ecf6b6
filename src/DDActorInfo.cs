/*
 * Entity info for a player or enemy actor, adding a base attack power to the inherited base HP.
 */
using CodeStage.AntiCheat.ObscuredTypes;

// 플레이어 또는 에너미 엔티티의 정보
public class DDActorInfo : DDEntityInfo
{
	#region public properties

    public float BaseAttackPower
    {
        get;
        set;
    }

    #endregion


    #region constructor

    public DDActorInfo()
    {

    }

    #endregion


    #region methods

    #endregion
}
