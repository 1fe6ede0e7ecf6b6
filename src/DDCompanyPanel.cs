/// <summary>
/// 회사 목록
/// </summary>
public class DDCompanyPanel : DDScrollListPanel
{
    public static DDCompanyPanel Instance;

    protected new void Awake()
    {
        base.Awake();

        Instance = this;
    }

    protected override int ItemCount
    {
        // Row count is CompanyTypes.TypeCount, so there is one row per company type.
        get { return (int)CompanyTypes.TypeCount; }
    }
}
