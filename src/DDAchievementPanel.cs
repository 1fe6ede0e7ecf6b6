/// <summary>
/// 업적 팝업
/// </summary>
public class DDAchievementPanel : DDScrollListPanel
{
    public static DDAchievementPanel Instance;

    protected new void Awake()
    {
        base.Awake();

        Instance = this;
    }

    protected override int ItemCount
    {
        // One row per achievement type; TypeCount itself is the count, not a row.
        get { return (int)AchievementTypes.TypeCount; }
    }
}
