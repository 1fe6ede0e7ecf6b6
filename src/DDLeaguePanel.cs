/*
 * Shows the league popup with one scroll item per league type, created once in Start and indexed
 * in enum order. Each Open refreshes those items.
 */
using UnityEngine;
using UnityEngine.UI;

public class DDLeaguePanel : DDPopUpPanel
{
	public static DDLeaguePanel Instance;
	
	[SerializeField]
	private Object m_scrollItemPrefab;

	[SerializeField]
	private Transform m_contentTransform;
	
	[SerializeField]
	private Text m_titleText;
	
	protected void Awake()
	{
		base.Awake();
		Instance = this;
	}
	
	protected void Start()
	{
		for (int i = 0; i < (int)LeagueTypes.TypeCount; ++i)
		{
			GameObject obj = (GameObject)Instantiate(m_scrollItemPrefab);
			obj.transform.SetParent(m_contentTransform);
			obj.transform.localScale = Vector3.one;
			obj.transform.localPosition = Vector3.zero;
			
			DDLeagueScrollItem scrollItem = obj.GetComponent<DDLeagueScrollItem>();
			// Index i is the league type's integer value, so item order follows the LeagueTypes
			// order up to TypeCount.
			scrollItem.SetInfo(i);
			scrollItem.RefreshAll();
		}
	}
	
	public override void Open()
	{
		base.Open();
		RefreshAll();
	}
	
	public void RefreshAll()
	{
		// GetComponentsInChildren skips inactive objects by default, so only active scroll items
		// are refreshed.
		DDScrollItem[] scrollItemList = GetComponentsInChildren<DDScrollItem>();
		foreach (DDScrollItem scrollItem in scrollItemList)
		{
			scrollItem.RefreshAll();
		}
	}
}
