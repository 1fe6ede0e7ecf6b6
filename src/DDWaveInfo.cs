/// <summary>
/// One wave: when it starts and which enemy it spawns, how many, and how far apart.
/// </summary>
public class DDWaveInfo
{
    #region public properties

    public WaveTypes WaveType
    {
        get;
        set;
    }

    public WaveStartTypes WaveStartType
    {
        get;
        set;
    }


    /// <summary>
    /// Presumably meaningful according to WaveStartType, as is AfterTime.
    /// </summary>
    public float AfterDistance
    {
        get;
        set;
    }

    public float AfterTime
    {
        get;
        set;
    }

    // 출현할 적의 코드
    public string EnemyId
    {
        get;
        set;
    }

    // 출현할 적의 숫자
    public int SpawnCount
    {
        get;
        set;
    }

    // 각각의 적이 이전 적과 간격을 어느 정도 두고 나올 지를 결정함. 속도에 따라 달라질 수 있음. 0.1 ~ 1.0 정도의 값을 가짐.
    public float IntervalDistance
    {
        get;
        set;
    }

    #endregion
}
