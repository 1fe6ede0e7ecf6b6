/// <summary>
/// 코스튬 목록
/// </summary>
public class DDCostumePanel : DDScrollListPanel
{
    public static DDCostumePanel Instance;

    protected new void Awake()
    {
        base.Awake();

        Instance = this;
    }

    protected override int ItemCount
    {
        // Row count is CostumeTypes.TypeCount, so there is one row per costume type.
        get { return (int)CostumeTypes.TypeCount; }
    }
}
