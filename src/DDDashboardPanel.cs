/*
 * Keeps the HP, gas, HQ HP and HQ mana gauges assigned in the Unity inspector and exposes them
 * read-only. Awake sets a static Instance so other code can reach the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class DDDashboardPanel : DDPanel
{
    [SerializeField]
    private DDAutoGauge m_hpGauge;
    [SerializeField]
    private DDAutoGauge m_gasGauge;

    [SerializeField]
    private DDAutoGauge m_hqHpGauge;
    [SerializeField]
    private DDAutoGauge m_hqManaGauge;

    public static DDDashboardPanel Instance;

    public DDAutoGauge HpGauge { get { return m_hpGauge; } }

    public DDAutoGauge GasGauge { get { return m_gasGauge; } }

    public DDAutoGauge HqHpGauge { get { return m_hqHpGauge; } }
    public DDAutoGauge HqManaGauge { get { return m_hqManaGauge; } }

    protected void Awake()
    {
        base.Awake();

        // Every Awake overwrites Instance, so the last panel to wake is the one other code
        // reaches.
        Instance = this;
    }
    
    public void RefreshGauges()
    {

    }
}
