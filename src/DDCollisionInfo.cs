/*
 * Collision record naming a source and a destination object, with an attack attached later through
 * SetAttackInfo.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

// 충돌 정보
public class DDCollisionInfo
{
    #region private properties

    private GameObject m_srcGameObject;

    private GameObject m_dstGameObject;

    private string m_srcName;

    private string m_dstName;

    /// <summary>
    /// Stays null until SetAttackInfo is called.
    /// </summary>
    private DDAttackInfo m_attackInfo;

    #endregion

    #region public properties

    public GameObject SrcGameObject
    {
        get
        {
            return m_srcGameObject;
        }
    }

    public GameObject DstGameObject
    {
        get
        {
            return m_dstGameObject;
        }
    }

    public string SrcName
    {
        get
        {
            return m_srcName;
        }
    }

    public string DstName
    {
        get
        {
            return m_dstName;
        }
    }

    public DDAttackInfo AttackInfo
    {
        get
        {
            return m_attackInfo;
        }
    }

    #endregion

    #region constructor

    public DDCollisionInfo(GameObject srcGameObject, GameObject dstGameObject)
    {
        m_srcGameObject = srcGameObject;

        m_dstGameObject = dstGameObject;

        // Both names are read at construction, so both objects must be non-null. Renaming an
        // object later does not change the stored names.
        m_srcName = m_srcGameObject.name;

        m_dstName = m_dstGameObject.name;
    }

    #endregion

    #region methods

    public void SetAttackInfo(DDAttackInfo info)
    {
        m_attackInfo = info;
    }

    #endregion
}
