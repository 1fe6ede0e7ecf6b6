/// <summary>
/// 일시 정지 팝업
/// </summary>
public class DDPausePanel : DDPopUpPanel
{
    public static DDPausePanel Instance;

    protected new void Awake()
    {
        base.Awake();

        Instance = this;
    }
}
