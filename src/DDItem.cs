using UnityEngine;

/// <summary>
/// 필드 아이템 (루트박스 등): 터치하면 보석이나 돈을 준다.
/// </summary>
public class DDItem : DDThing
{
    [SerializeField]
    private ItemCodes m_itemCode;

    public ItemCodes ItemCode
    {
        get { return m_itemCode; }
    }

    /// <summary>
    /// 터치로 획득 (DDMainScene의 SendMessageUpwards)
    /// </summary>
    private void GotIt()
    {
        if (UnityEngine.Random.Range(0, 100) < DDGameManager.Instance.GemSpawnPercentageInLootBoxRealTouch)
        {
            DDMainScene.Instance.OnGetItem(ItemCodes.Gem, 1);
        }
        else
        {
            DDMainScene.Instance.OnGetItem(ItemCodes.Money, DDMainScene.Instance.GetFinalEarningPerTap() * DDGameManager.Instance.ItemMoneyValueRate);
        }

        gameObject.SetActive(false);
    }
}
