/*
 * Maps a power amount to a money level and a level to its money value, using the
 * Inspector-assigned list in order.
 */
using UnityEngine;
using UnityEngine.UI;

public class DDMoneyLevelManager : MonoBehaviour {
	public static DDMoneyLevelManager Instance;

	/// <summary>
	/// Reads the last entry's threshold, so the list cannot be empty.
	/// </summary>
	public float MaxPowerAmount { get { return m_levelInfoList[m_levelInfoList.Length - 1].PowerAmount; } }
	public int MoneyLevelCount { get { return m_levelInfoList.Length; } }

	[SerializeField]
	private DDGauge m_gauge;
	[SerializeField]
	private Text m_levelText;
	[SerializeField]
	private Text m_amountText;
    [SerializeField]
    private DDMoneyLevelInfo[] m_levelInfoList;
    
	private void Awake() {
		Instance = this;
	}

    /// <summary>
    /// Returns the first level whose threshold is at or above amount. With thresholds 10, 20 and
    /// 30, amount 15 gives level 1, while 35 is above every threshold and gives 0.
    /// </summary>
    public int GetMoneyLevel(float amount) {
        for (int i = 0; i < m_levelInfoList.Length; i++) {
            if(amount <= m_levelInfoList[i].PowerAmount) {
                return i;
            }
        }

        return 0;
    }

	public int GetMoneyValue(int level) {
		return m_levelInfoList[level].MoneyValue;
	}
}
