/// <summary>
/// 설정 팝업
/// </summary>
public class DDSettingPanel : DDPopUpPanel
{
    public static DDSettingPanel Instance;

    protected new void Awake()
    {
        base.Awake();

        Instance = this;
    }
}
