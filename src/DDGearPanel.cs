/*
 * Drives the gear popup. On Start it localizes the set buttons and creates one scroll item per
 * gear for every set, under that set's content transform. Opening the panel refreshes the title
 * and the visible items, then shows the player's saved set. A set button first checks the player's
 * gear level, then ChangeSet stores the choice, shows only that set's object and updates the gear
 * manager.
 */
using UnityEngine;
using UnityEngine.UI;

public class DDGearPanel : DDPopUpPanel
{
    [SerializeField]
    private Object m_scrollItemPrefab;

    [SerializeField]
    private GameObject[] m_setList;

    [SerializeField]
    private Transform[] m_contentTransformList;

    [SerializeField]
    private Text m_titleText;

    [SerializeField]
    private Button[] m_setButtonList;

    [SerializeField]
    private Text[] m_setButtonTextList;

    public static DDGearPanel Instance;

    protected void Awake()
    {
        base.Awake();

        Instance = this;
    }

    protected void Start()
    {
        // Labels are keyed by a two-digit index, so button 3 reads "GearPanel.Set03";
        // m_setButtonTextList needs at least as many entries as m_setButtonList.
        for(int i = 0; i < m_setButtonList.Length; ++i)
            m_setButtonTextList[i].text = DDLocalizationManager.GetText("GearPanel.Set" + i.ToString().PadLeft(2, '0'));
        
        int setCount = DDGameManager.GearSetCount;
        int setSize = DDGameManager.GearCountPerSet;

        for(int i = 0; i < setCount; ++i)
        {
            for(int j = 0; j < setSize; ++j)
            {
                // The prefab must carry a DDGearScrollItem, and m_contentTransformList needs one
                // transform per set.
                GameObject go = Instantiate(m_scrollItemPrefab) as GameObject;
                go.transform.SetParent(m_contentTransformList[i]);
                go.transform.localScale = Vector3.one;
                go.transform.localPosition = Vector3.zero;

                DDGearScrollItem item = go.GetComponent<DDGearScrollItem>();
                // Items get a global gear index: with 5 gears per set, the fourth item (j = 3) of
                // set 2 gets 3 + 2 * 5 = 13.
                item.SetInfo(j + i * setSize);
                item.RefreshAll();
            }
        }
    }

    public override void Open()
    {
        base.Open();

        RefreshAll();

        ChangeSet(DDPlayerManager.Instance.CurrentGearSet);
    }
    
    public void RefreshAll()
    {
        m_titleText.text = DDLocalizationManager.GetText("GearPanel.Title") + 
            string.Format(DDLocalizationManager.GetText("GearPanel.Desc"),
                                                        DDPlayerData.AllGearEffectRate);

        // Called without includeInactive, GetComponentsInChildren finds only items under active
        // objects, so items in hidden sets are not refreshed here.
        DDScrollItem[] items = GetComponentsInChildren<DDScrollItem>();
        foreach(var item in items)
            item.RefreshAll();
    }

    public void ChangeSet(int setIdx)
    {
        // The choice is written to the player manager first, so the saved set follows every
        // switch, including the one made by Open.
        DDPlayerManager.Instance.CurrentGearSet = setIdx;

        // m_setList needs GearSetCount entries; an index outside 0 to GearSetCount - 1 leaves
        // every set object inactive.
        for(int i = 0; i < DDGameManager.GearSetCount; ++i)
        {
            if(i == setIdx)
                m_setList[i].SetActive(true);
            else
                m_setList[i].SetActive(false);
        }

        DDGearManager.Instance.ChangeGearSet(setIdx);
        DDGearManager.Instance.RefreshGear();
    }

    public void OnSetButtonClicked(int idx)
    {
        int setSize = DDGameManager.GearCountPerSet;

        // Set idx unlocks once CurrentGearLevel reaches setSize * idx - 1. With 10 gears per set,
        // set 3 needs level 29; below that a dialog names the previous set and nothing changes.
        // Index 0 and any index above 5 pass without a check.
        if(idx == 5)
        {
            if((int)DDPlayerData.CurrentGearLevel < setSize * 5 - 1)
            {
                DDDialogManager.Instance.GetDialog().Open(string.Empty,
                DDLocalizationManager.GetText("GearPanel.AllGearSet04Needed"),
                DDLocalizationManager.GetText("Common.OK"), null, true);

                return;
            }
        }
        else if(idx == 4)
        {
            if((int)DDPlayerData.CurrentGearLevel < setSize * 4 - 1)
            {
                DDDialogManager.Instance.GetDialog().Open(string.Empty,
                DDLocalizationManager.GetText("GearPanel.AllGearSet03Needed"),
                DDLocalizationManager.GetText("Common.OK"), null, true);

                return;
            }
        }
        else if(idx == 3)
        {
            if((int)DDPlayerData.CurrentGearLevel < setSize * 3 - 1)
            {
                DDDialogManager.Instance.GetDialog().Open(string.Empty,
                DDLocalizationManager.GetText("GearPanel.AllGearSet02Needed"),
                DDLocalizationManager.GetText("Common.OK"), null, true);

                return;
            }
        }
        else if(idx == 2)
        {
            if((int)DDPlayerData.CurrentGearLevel < setSize * 2 - 1)
            {
                DDDialogManager.Instance.GetDialog().Open(string.Empty,
                DDLocalizationManager.GetText("GearPanel.AllGearSet01Needed"),
                DDLocalizationManager.GetText("Common.OK"), null, true);

                return;
            }
        }
        else if(idx == 1)
        {
            if((int)DDPlayerData.CurrentGearLevel < setSize - 1)
            {
                DDDialogManager.Instance.GetDialog().Open(string.Empty,
                DDLocalizationManager.GetText("GearPanel.AllGearSet00Needed"),
                DDLocalizationManager.GetText("Common.OK"), null, true);

                return;
            }
        }

        ChangeSet(idx);

        // Refreshing after the switch updates the items of the newly active set.
        RefreshAll();
    }
}
