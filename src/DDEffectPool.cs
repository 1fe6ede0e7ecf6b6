using UnityEngine;

/// <summary>
/// 이펙트 풀 (프리팹 이름이 이펙트 코드)
/// </summary>
public class DDEffectPool : DDThingPool
{
    public static DDEffectPool Instance;

    protected new void Awake()
    {
        base.Awake();

        Instance = this;
    }

    public DDEffect GetEffect(EffectCodes effectCode)
    {
        return (DDEffect)GetThing(effectCode.ToString());
    }
}
