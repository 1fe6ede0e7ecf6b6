/*
 * Pools DDItem objects by item code. PreloadPrefabs loads one prefab per code from a Resources
 * path. GetItem turns a pooled, inactive item of that code back on, or instantiates a new one and
 * adds it to the shared list. GetAliveItemCount counts the items that are currently active.
 */
using UnityEngine;

public class DDItemPool : DDThingPool
{
    public static DDItemPool Instance;

    protected new void Awake()
    {
        base.Awake();
        // Runs after base.Awake, and each later Awake overwrites the static reference.
        Instance = this;
    }

    protected override void PreloadPrefabs(string path)
    {
        m_prefabDict.Clear();

        var loadedPrefab = Resources.LoadAll(path);
        foreach (var item in loadedPrefab)
        {
            ItemCodes itemCode = ((GameObject)item).GetComponent<DDItem>().ItemCode;
            // When prefabs share a code, the first one loaded is kept.
            if (m_prefabDict.ContainsKey(itemCode.ToString()))
                continue;

            m_prefabDict.Add(itemCode.ToString(), item);
        }
    }
    /// <summary>
    /// 아이템을 얻기위해 사용한다.
    /// </summary>
    public DDItem GetItem(ItemCodes itemCode)
    {
        DDItem dDItem = null;
        for (int i = 0; i < m_thingList.Count; i++)
        {
            DDItem item = (DDItem)m_thingList[i];
            // Only inactive items are reused, because active ones are still in play.
            if (item.ItemCode == itemCode && !item.ThisGameObject.activeSelf)
            {
                dDItem = item;
                dDItem.ThisGameObject.SetActive(true);
                break;
            }
        }

        if (dDItem == null)
        {
            GameObject item = (GameObject)Instantiate(m_prefabDict[itemCode.ToString()]);
            if (item == null)
                return null;

            dDItem = item.GetComponent<DDItem>();
            // Listing the new instance lets later calls reuse it once it is deactivated.
            m_thingList.Add(dDItem);
        }

        return dDItem;
    }
    /// <summary>
    /// 켜진 아이템을 카운트한다.
    /// </summary>
    public int GetAliveItemCount(ItemCodes itemCode)
    {
        int ret = 0;
        for (int i = 0; i < m_thingList.Count; i++)
        {
            // isActiveAndEnabled is stricter than the activeSelf check in GetItem: the object must
            // be active in the hierarchy and the component enabled.
            if (m_thingList[i].isActiveAndEnabled && ((DDItem)m_thingList[i]).ItemCode == itemCode)
            {
                ret += 1;
            }
        }
        return ret;
    }
}
