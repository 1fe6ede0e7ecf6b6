/*
 * Base info for any entity, holding only its base HP; actor and enemy info derive from it.
 */
using CodeStage.AntiCheat.ObscuredTypes;

// 엔티티(액터(플레이어+에너미) & 구조물) 의 정보
public class DDEntityInfo
{
    #region public properties

    public float BaseHp
    {
        get;
        set;
    }

    #endregion


    #region constructor

    public DDEntityInfo()
    {

    }

    #endregion


    #region methods

    #endregion
}
