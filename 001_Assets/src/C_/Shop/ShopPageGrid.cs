/*
 * Shows one shop page of up to three item slots, or girl-model slots, under m_Grid, reusing slot
 * objects between calls. initData or initGirlData fill the slots from a list. When the type
 * changes, the old slots go back to UnUseNode and new ones are built. Slot objects come from
 * cacheShopPool through GetFreeObject, which reuses an inactive pooled object whose name matches
 * before it instantiates a new prefab copy. ReuseObject deactivates an object so that later
 * lookups can hand it out again.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;


public class ShopPageGrid : MonoBehaviour {

    public GameObject ItemPrefab;
    public GameObject GirlItemPrefab;

    /// <summary>
    /// Entries are cast to ShopConfigInfo by initData and to ModelConfigInfo by initGirlData; an
    /// entry of another type becomes null.
    /// </summary>
    private ArrayList m_list;
    private int m_cur_type;
    public int Page;
    public RegistFunction ClickFun;
    public GameObject m_Grid;

    public Transform UnUseNode;
    public List<GameObject> cacheShopPool = new List<GameObject>();

    public RegistFunction callBackFun;


    public void initData(int page,ArrayList list,int type,bool isBuyingRMB = false)
    {
        if (list == null || list.Count < 1)
            return;
        // A type change returns every existing slot to the pool, so the next loop builds fresh
        // slots from the right prefab.
        if (m_cur_type != type)
        {
            destoryList();
        }
        m_cur_type = type;
        Page = page;
        m_list = list;
        // Always fills three slots; with a two-entry list, slots 0 and 1 get entries and slot 2
        // gets setInfo(null).
        int len = 3;
        ShopConfigInfo info;
        GameObject gameObj;
        for (int i = 0; i < len; i++)
        {
            if (itemList.Count > i)
            {
                gameObj = itemList[i];
            }
            else
            {
                gameObj = CreateItem(i);
                itemList.Add(gameObj);
            }
            if (m_list.Count > i)
            {
                info = m_list[i] as ShopConfigInfo;
                gameObj.GetComponent<ShopItemView>().setInfo(info);
                gameObj.GetComponent<ShopItemView>().callBackFun = this.callBackFun;
            }else
            {
                gameObj.GetComponent<ShopItemView>().setInfo(null);
            }
            // Buttons are grayed unless isBuyingRMB is true.
            gameObj.GetComponent<ShopItemView>().setBtnGray(!isBuyingRMB);
        }
    }

    public void setBtnGray(bool b = false)
    {
        if (itemList.Count == 0)
            return;
        // Caps at three so only the page's slots are touched, even if itemList is longer.
        int len = Mathf.Min(3, itemList.Count);
        GameObject gameObj;
        for (int i = 0; i < len; i++)
        {
            gameObj = itemList[i];
            if (gameObj != null)
            {
                gameObj.GetComponent<ShopItemView>().setBtnGray(b);
            }
        }
    }
    /// <summary>
    /// Slot objects of the current page in display order; index i shows m_list[i].
    /// </summary>
    private List<GameObject> itemList = new List<GameObject>();


    private GameObject CreateItem(int index)
    {
        GameObject go = GetFreeObject("Item", ItemPrefab);
        OtherTool.FixTransformParent(m_Grid.transform, go.transform);
        // Renamed right away so the name check in GetFreeObject can find this object once it is
        // back in the pool.
        go.name = "Item_" + index;
        return go;
    }
    private void destoryList()
    {
        foreach (GameObject go in itemList)
        {
            ReuseObject(go);
        }
        itemList.Clear();
    }


    // 仙女
    public void initGirlData(int page, ArrayList list, int type)
    {
        if (list == null || list.Count < 1)
            return;
        if (m_cur_type != type)
        {
            destoryList();
        }
        m_cur_type = type;
        Page = page;
        m_list = list;
        int len = 3;
        ModelConfigInfo info;
        GameObject gameObj;
        for (int i = 0; i < len; i++)
        {
            if (itemList.Count > i)
            {
                gameObj = itemList[i];
            }
            else if (i<m_list.Count)
            {
                gameObj = CreateGirlItem(i);
                itemList.Add(gameObj);
            }
            else
                return;
            if (m_list.Count > i)
            {
                info = m_list[i] as ModelConfigInfo;
                gameObj.SetActive(true);
            }
            else if(gameObj != null)
            {
                gameObj.SetActive(false);
            }
        }
    }

    private GameObject CreateGirlItem(int index)
    {
        GameObject go = GetFreeObject("Girl", GirlItemPrefab);
        OtherTool.FixTransformParent(m_Grid.transform, go.transform);
        go.name = "Girl_" + index;
        return go;
    }

    private GameObject GetFreeObject(string Name, GameObject TargetPrefab)
    {
        for (int i = 0; i < cacheShopPool.Count; i++)
        {
            // Matches by substring, so "Item" finds any "Item_n" object; active objects are in use
            // and are skipped.
            if (cacheShopPool[i].name.Contains(Name) && !cacheShopPool[i].activeSelf)
            {
                cacheShopPool[i].SetActive(true);
                return cacheShopPool[i];
            }
        }

        // Nothing free, so a new copy is made and pooled for later reuse.
        GameObject go = (GameObject)UnityEngine.Object.Instantiate(TargetPrefab);
        cacheShopPool.Add(go);

        return go;
    }

    private void ReuseObject(GameObject Target)
    {
        // Parked under UnUseNode and deactivated, which makes it free to GetFreeObject.
        Target.transform.parent = UnUseNode;
        Target.SetActive(false);
    }
}
