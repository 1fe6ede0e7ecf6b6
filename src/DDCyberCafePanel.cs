/// <summary>
/// PC방 목록
/// </summary>
public class DDCyberCafePanel : DDScrollListPanel
{
    public static DDCyberCafePanel Instance;

    protected new void Awake()
    {
        base.Awake();

        Instance = this;
    }

    protected override int ItemCount
    {
        // Row count is CyberCafeTypes.TypeCount, so there is one row per cyber cafe type.
        get { return (int)CyberCafeTypes.TypeCount; }
    }
}
