/// <summary>
/// 상점 팝업
/// </summary>
public class DDShopPanel : DDPopUpPanel
{
    public static DDShopPanel Instance;

    protected new void Awake()
    {
        base.Awake();

        Instance = this;
    }
}
