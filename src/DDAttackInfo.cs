/*
 * Data for a single attack: a generated id, the attacker's camp, direction, damage, main and sub
 * attack types, the effect codes and sound applied on a successful hit, and the contact point.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

// 공격 정보
public class DDAttackInfo
{
    #region public properties

    public int AttackId
    {
        get;
        set;
    }

    public CampTypes AttackerCampType
    {
        get;
        set;
    }

    public Vector3 AttackDirection
    {
        get;
        set;
    }

    public float Damage
    {
        get;
        set;
    }

    public MainAttackTypes MainAttackType
    {
        get;
        set;
    }

    public SubAttackTypes SubAttackType
    {
        get;
        set;
    }

    /// <summary>
    /// Starts as an empty list, so callers can add codes without creating one. The setter swaps in
    /// the caller's list object itself.
    /// </summary>
    protected List<EffectCodes> m_attackSuccessEffectCodeList = new List<EffectCodes>();
    public List<EffectCodes> AttackSuccessEffectCodeList
    {
        get
        {
            return m_attackSuccessEffectCodeList;
        }
        set
        {
            m_attackSuccessEffectCodeList = value;
        }
    }

    public AudioClip AttackSuccessFx
    {
        get;
        set;
    }

    public Vector3 ContactPoint
    {
        get;
        set;
    }

    #endregion
}
