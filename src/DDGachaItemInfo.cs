/*
 * Gacha item info type that has no data, only a constructor.
 */
using CodeStage.AntiCheat.ObscuredTypes;

public class DDGachaItemInfo
{
    #region constructor

    public DDGachaItemInfo()
    {

    }

    #endregion
}
