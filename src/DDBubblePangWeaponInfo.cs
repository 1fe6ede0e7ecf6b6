using System;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

// 버블 팡 발사체 무기가 보유할 수 있는 특성
[Serializable]
public class DDBubblePangWeaponInfo
{
    #region public properties

    // 발사 간격 시간
    [SerializeField]
    private float m_shotIntervalTime;

    // 사용 가능 시간
    [SerializeField]
    private float m_usableTime = 5;

    #endregion

    public DDBubblePangWeaponInfo()
    {
    }

    public float ShotIntervalTime
    {
        get
        {
            return m_shotIntervalTime;
        }
    }

    public float UsableTime
    {
        get
        {
            return m_usableTime;
        }
    }
}
