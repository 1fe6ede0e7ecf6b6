/// <summary>
/// 펫 목록
/// </summary>
public class DDPetPanel : DDScrollListPanel
{
    public static DDPetPanel Instance;

    protected new void Awake()
    {
        base.Awake();

        Instance = this;
    }

    protected override int ItemCount
    {
        get { return (int)PetTypes.TypeCount; }
    }
}
