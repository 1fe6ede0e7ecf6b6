/*
 * Goods info type that holds no data, only a constructor.
 */
using UnityEngine;

using CodeStage.AntiCheat.ObscuredTypes;


// 상품 정보
public class DDGoodsInfo
{
    #region constructor

    public DDGoodsInfo()
    {

    }

    #endregion
}
