/*
 * Counts consecutive hits whose gaps stay under m_comboWaitTime, keeps the highest count, and
 * shows the combo sign from the second hit on.
 */
using UnityEngine;

public class DDComboManager : MonoBehaviour
{
    public static DDComboManager Instance;

    private int m_comboCount;

    private int m_maxComboCount;

    [SerializeField]
    private float m_comboWaitTime = 1;

    private float m_remainWaitTime;

    private void Awake()
    {
        Instance = this;
    }
    
    private void Start()
    {
        Reset();
    }

    private void Update()
    {
        m_remainWaitTime -= Time.deltaTime;

        // Example with a 1-second wait: hits 0.5 s apart keep building; a 1.2 s gap zeroes the
        // count.
        if (m_remainWaitTime < 0)
        {
            m_comboCount = 0;
        }
    }

    public void Reset()
    {
        // The next Update makes the timer negative, so the combo count is zeroed on that frame.
        m_remainWaitTime = 0;
    }

    public void CheckCombo()
    {
        m_comboCount++;

        m_maxComboCount = Mathf.Max(m_comboCount, m_maxComboCount);

        m_remainWaitTime = m_comboWaitTime;

        if (m_comboCount > 1)
        {
            DDComboSign.Instance.ShowComboSign(m_comboCount);
        }
    }
}
