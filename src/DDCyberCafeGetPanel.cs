/// <summary>
/// PC방 획득 축하 팝업
/// </summary>
public class DDCyberCafeGetPanel : DDPopUpPanel
{
    public static DDCyberCafeGetPanel Instance;

    protected new void Awake()
    {
        base.Awake();

        Instance = this;
    }
}
