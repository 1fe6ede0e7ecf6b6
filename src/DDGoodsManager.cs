/*
 * Singleton that exposes an Inspector-assigned array of goods sprites through the read-only
 * GoodsSpriteList property.
 */
using UnityEngine;

public class DDGoodsManager : MonoBehaviour {
	public static DDGoodsManager Instance;

	public Sprite[] GoodsSpriteList { get { return m_goodsSpriteList; } }

	[SerializeField]
	private Sprite[] m_goodsSpriteList;

	private void Awake() {
		Instance = this;
	}
}
