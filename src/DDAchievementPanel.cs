/// <summary>
/// 업적 팝업
/// </summary>
public class DDAchievementPanel : DDPopUpPanel
{
    public static DDAchievementPanel Instance;

    protected new void Awake()
    {
        base.Awake();

        Instance = this;
    }
}
