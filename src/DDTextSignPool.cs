using UnityEngine;

/// <summary>
/// 텍스트 사인 풀 (프리팹 이름이 텍스트 사인 타입)
/// </summary>
public class DDTextSignPool : DDThingPool
{
    public static DDTextSignPool Instance;

    protected new void Awake()
    {
        base.Awake();

        Instance = this;
    }

    public DDTextSign GetTextSign(TextSignTypes textSignType)
    {
        return (DDTextSign)GetThing(textSignType.ToString());
    }
}
