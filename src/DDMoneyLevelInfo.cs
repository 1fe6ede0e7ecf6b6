/*
 * Serializable pair of a power threshold and a money value for one money level, edited in the
 * Inspector.
 */
using UnityEngine;

[System.Serializable]
public class DDMoneyLevelInfo {
	public float PowerAmount { get { return m_powerAmount; } }
	public int MoneyValue { get { return m_moneyValue; } }

    [SerializeField]
    private float m_powerAmount;
    [SerializeField]
    private int m_moneyValue;
	
}
