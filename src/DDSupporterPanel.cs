/// <summary>
/// 지원병 목록
/// </summary>
public class DDSupporterPanel : DDScrollListPanel
{
    public static DDSupporterPanel Instance;

    protected new void Awake()
    {
        base.Awake();

        Instance = this;
    }

    protected override int ItemCount
    {
        get { return (int)SupporterTypes.TypeCount; }
    }
}
