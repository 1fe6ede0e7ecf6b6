using UnityEngine;

/// <summary>
/// 주인공
/// </summary>
public class DDHero : MonoBehaviour
{
    public static DDHero Instance;

    /// <summary>
    /// 코스튬별 모습 (CostumeTypes 순서)
    /// </summary>
    [SerializeField]
    private GameObject[] m_costumeList;

    /// <summary>
    /// 타격 동작
    /// </summary>
    [SerializeField]
    private Animator m_animator;

    private void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// 장착한 코스튬 적용
    /// </summary>
    public void ApplyCostume()
    {
        for (int i = 0; i < m_costumeList.Length; i++)
        {
            m_costumeList[i].SetActive(i == (int)DDPlayerData.CurrentCostume);
        }
    }

    /// <summary>
    /// 타격 반응
    /// </summary>
    public void Tap()
    {
        m_animator.SetTrigger("Tap");
    }
}
