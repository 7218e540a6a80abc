/*
 * Builds a row of toggle tabs under m_grid from a list of TitleTabInfo, one tab per entry, and
 * tracks which one is selected. setInfoList stores the list and rebuilds the tabs by cloning
 * m_toggle. Two dictionaries map tab objects to list indexes and back. A click, or a direct
 * setTabSelectedByIndex call, sets m_cur and m_curInfo and switches every tab's UIToggle so that
 * only the chosen one is on.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class ShowTitlePanel : MonoBehaviour {

    public GameObject m_scrollView;
    public UIGrid m_grid;
    public UIToggle m_toggle;
    private ArrayList m_infoList;

    private int m_cur;
    private int objCount;

    private TitleTabInfo m_curInfo;
 
    // Use this for initialization
    void Start () {
	
	}

    ArrayList m_ItemList = new ArrayList();

    /// <summary>
    /// Tab object to list index; filled in the same loop as m_id2objDic, so the two stay inverse.
    /// </summary>
    private Dictionary<GameObject, int> m_Obj2InfoDic = new Dictionary<GameObject, int>();

    private Dictionary<int, GameObject > m_id2objDic = new Dictionary<int, GameObject>();

    public void setInfoList(ArrayList list)
    {
        m_infoList = list;
        createTabs();
    }




    public ArrayList getInfoList()
    {
        return m_infoList;
    }



    private void createTabs()
    {
        m_Obj2InfoDic.Clear();
        m_id2objDic.Clear();
        foreach (GameObject old in m_ItemList)
        {
            // Detached first because Destroy takes effect later; otherwise the old tabs would
            // still be children when Reposition runs below.
            old.transform.parent = null;
            Destroy(old);
        }
        m_ItemList.Clear();
        if (m_infoList.Count <= 0)
        {
            return;
        }
        TitleTabInfo info;
        GameObject item;
        objCount = m_infoList.Count;
        for (int i = 0; i < objCount; i++)
        {
            info = m_infoList[i] as TitleTabInfo;
            item = CreateItem(m_grid.gameObject);
            // Named by its index, so tab "2" shows m_infoList[2].
            item.name = i.ToString();
            item.SetActive(true);

            m_ItemList.Add(item);
            setItemInfo(item, info);

            UIEventListener.Get(item).onClick = OnClickItem;
            m_Obj2InfoDic.Add(item, i);
            m_id2objDic.Add(i, item);
            
           
        }
       
        m_grid.Reposition();
    }


    private void setItemInfo(GameObject item,TitleTabInfo info)
    {
        UILabel namelab = OtherTool.GetChildWithName("nameLabel", item.transform).GetComponent<UILabel>();
        namelab.text = info.title;


    }



    private GameObject CreateItem(GameObject parent)
    {
        // Cloned from m_toggle, so every tab has the template's UIToggle and "nameLabel" child.
        var go = Object.Instantiate(m_toggle.gameObject) as GameObject;

        go.SetActive(true);


        go.transform.parent = parent.transform;
        go.layer = parent.gameObject.layer;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
        return go;
    }

    void OnClickItem(GameObject item)
    {
        // The index comes from the map built in createTabs.
        bool result = m_Obj2InfoDic.TryGetValue(item, out m_cur);

        setTabSelectedByIndex(m_cur);
    }

    /// <summary>
    /// 直接设置选中
    /// </summary>
    /// <param name="index"></param>
    public void setTabSelectedByIndex(int index)
    {
        m_cur = index;
        // The index must be within m_infoList, and the entry must be a TitleTabInfo, or the access
        // or cast throws.
        m_curInfo = (TitleTabInfo)m_infoList[m_cur];
        LogManager.Log(m_curInfo.title + "被选中");
        foreach (GameObject info in m_id2objDic.Values)
        {
            int i;
            m_Obj2InfoDic.TryGetValue(info, out i);
            UILabel namelab = OtherTool.GetChildWithName("nameLabel", info.transform).GetComponent<UILabel>();

            // Example: index 1 of three tabs turns tab 1 on and tabs 0 and 2 off.
            if (i == m_cur)
            {
                info.transform.GetComponent<UIToggle>().value = true;
            }
            else
            {
                info.transform.GetComponent<UIToggle>().value = false;
            }
        }
    }

    public TitleTabInfo getCurInfo()
    {
        return m_curInfo;
    }

 
}
