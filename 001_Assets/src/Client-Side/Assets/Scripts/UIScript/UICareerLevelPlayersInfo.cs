/*
 * Shows a panel of player icons for a level. The panel is hidden on Start, and the close button
 * hides it again. InitLevelPlayers clears the previous icons, shows the panel and creates one icon
 * per friend, passing each friend's list index as its rank. It then repositions the grid and
 * scrolls back to the start.
 */
using UnityEngine;
using System.Collections.Generic;
public class UICareerLevelPlayersInfo : MonoBehaviour {
    public GameObject iconPrefab;
    public UIGrid iconGrid;
    public UIScrollView iconScrollView;
    public GameObject closeButton;
    public GameObject iconPanel;	
	// Use this for initialization
	void Start () {
        iconPanel.SetActive(false);
        UIEventListener.Get(closeButton).onClick = ClosePanel;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    public void InitLevelPlayers(List<FriendInfo> friends)
    {
        // Children are removed back to front with DestroyImmediate so the indices stay valid and
        // the old icons are already gone when Reposition runs below; Destroy would defer removal
        // to the end of the frame.
        for (int k = iconGrid.transform.childCount - 1; k >= 0; k--)
        {
            DestroyImmediate(iconGrid.transform.GetChild(k).gameObject);
        }
        iconPanel.SetActive(true);
        GameObject lItemE;
        for (int i = 0; i < friends.Count; i++)
        {
            lItemE = CreateNewItem(iconPrefab, friends[i].char_idx, iconGrid.transform);
            // The list index i is passed as the rank, so the caller's ordering of friends
            // determines the displayed ranking.
            lItemE.GetComponent<UICareerIconControl>().ShowRankInfo(friends[i], i);
        }
        iconGrid.Reposition();
        iconScrollView.ScrollTo(0, false);
    }
    private void ClosePanel(GameObject arg) 
    {
        iconPanel.SetActive(false);
    }
    private GameObject CreateNewItem(Object itemPrefab, uint itemID, Transform parentTrans, Vector3 itemScale = new Vector3(), Vector3 itemPos = new Vector3())
    {
        if (itemPrefab == null)
        {
            Debug.LogError("Waring:NO Item Prefab!");
            return null;
        }
        GameObject itemInstance = (GameObject)Instantiate(itemPrefab);
        itemInstance.transform.parent = parentTrans;
        NGUITools.SetLayer(itemInstance, parentTrans.gameObject.layer);
        // A zero argument, which is the default, is replaced by Vector3.one for both position and
        // scale, so a caller cannot request a zero position or zero scale.
        itemInstance.transform.localPosition = (itemPos == Vector3.zero) ? Vector3.one : itemPos;
        itemInstance.transform.localScale = (itemScale == Vector3.zero) ? Vector3.one : itemScale;
        itemInstance.name = itemID.ToString();
        return itemInstance;
    }
}
