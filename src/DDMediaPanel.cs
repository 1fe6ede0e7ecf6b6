/// <summary>
/// 미디어 목록
/// </summary>
public class DDMediaPanel : DDScrollListPanel
{
    public static DDMediaPanel Instance;

    protected new void Awake()
    {
        base.Awake();

        Instance = this;
    }

    protected override int ItemCount
    {
        // Row count is MediaTypes.TypeCount, so there is one row per media type.
        get { return (int)MediaTypes.TypeCount; }
    }
}
