/*
 * Shows the reward ranking panel for a level. ShowRewardInfo looks up the rank config for the
 * level's main and extra type, clears the grid, adds one row per non-null rank entry and lays the
 * grid out. RefreshItem fills each row from that same config. The panel is hidden in Start, shown
 * by ShowRewardInfo or ShowRankPanel, and hidden again by the close button.
 */
using zenvodor.app.scene;
using UnityEngine;

public class UIRewardRank : UIBase
{
    public UIButton closeButton;
    public UIGrid uiGrid;
    public Object  rankPrefab;
    public GameObject mainPanel;
    /// <summary>
    /// The config found by the last ShowRewardInfo; a call with null level data reuses it.
    /// </summary>
    private RankDataInfo currentLevelRank = null;
    void Start()
    {
        mainPanel.SetActive(false);
        UIEventListener.Get(closeButton.gameObject).onClick = CloseButtonOnClick;
    }

    void Update()
    {

    }

    public void ShowRankPanel(bool isShow)
    {
        if (isShow)
        {
            mainPanel.SetActive(true);
        }
        else
        {
            mainPanel.SetActive(false);
        }
    }

    public void ShowRewardInfo( LevelDataInfo currentLevelData )
    {
        mainPanel.SetActive(true);
        if (currentLevelData != null)
        {
            currentLevelRank = DataConfigRank.Singleton().GetTargetRank(currentLevelData.MainType, currentLevelData.ExType);
            LogManager.Log("赛事：" + currentLevelRank.ExType);
        }
        // Old rows are destroyed from last to first: DestroyImmediate removes a child at once, so
        // a forward loop would skip every other child.
        for (int i = uiGrid.transform.childCount - 1; i >= 0; i--)
        {
            GameObject.DestroyImmediate(uiGrid.transform.GetChild(i).gameObject);
        }
        // A null entry gets no row, but later rows keep their original index, so medals and
        // rewards stay aligned with the config arrays.
        for (int i = 0; i < currentLevelRank.Rank.Length; i++)
        {
            if (currentLevelRank.Rank[i] != null)
            {
                GameObject rankItem = CreateNewItem(rankPrefab);
                RefreshItem(rankItem, i);
            }
        }

        uiGrid.Reposition();
    }

    private void RefreshItem(GameObject item,int index)
    {
        GameObject first  = item.transform.FindChild("FirstSprite").gameObject;
        GameObject second = item.transform.FindChild("SecondSprite").gameObject;
        GameObject third  = item.transform.FindChild("ThirdSprite").gameObject;
        UILabel  rank     = item.transform.FindChild("RankLabel").GetComponent<UILabel>();
        UILabel  reward   = item.transform.FindChild("RewardLabel").GetComponent<UILabel>();
        // Indices 0 to 2 show the first-, second- and third-place sprites instead of a text rank;
        // from index 3 on, the rank label shows Rank[index].
        if (index == 0)
        {
            first.SetActive(true);
            second.SetActive(false);
            third.SetActive(false);
            rank.gameObject.SetActive(false);
        }
        else if(index == 1)
        {
            first.SetActive(false);
            second.SetActive(true);
            third.SetActive(false);
            rank.gameObject.SetActive(false);
        }
        else if (index == 2)
        {
            first.SetActive(false);
            second.SetActive(false);
            third.SetActive(true);
            rank.gameObject.SetActive(false);
        }
        else
        {
            first.SetActive(false);
            second.SetActive(false);
            third.SetActive(false);
            rank.gameObject.SetActive(true);
            rank.text = currentLevelRank.Rank[index].ToString(); ;
        }
        // MainType 1 rewards an item, shown by the name looked up through RewardType[index]. Other
        // types show RewardValue[index] as a bonus, e.g. 50 becomes "+50".
        if (currentLevelRank.MainType == 1)//成就挑战--获取物品
        {
            ItemConfigInfo itemInfo = DataConfigItem.Singleton().getItemConfigInfo(currentLevelRank.RewardType[index]);
            reward.text = itemInfo.Name;
        }
        else
        {
            reward.text = "+" + currentLevelRank.RewardValue[index].ToString();
        }
    }

    protected GameObject CreateNewItem(Object itemPrefab)
    {
        if (itemPrefab == null)
        {
            Debug.LogError("Waring:NO Item Prefab!");
            return null;
        }

        GameObject item = (GameObject)Object.Instantiate(itemPrefab);
        item.transform.parent = uiGrid.transform;
        //设置层
        NGUITools.SetLayer(item, uiGrid.gameObject.layer);
        //设置坐标
        item.transform.localPosition = Vector3.zero;

        //设置缩放
        item.transform.localScale = Vector3.one;
        // Every row gets the prefab's name, so rows cannot be told apart by name.
        item.name = itemPrefab.name;
        return item;
    }

    //界面关闭按钮
    void CloseButtonOnClick(GameObject button)
    {
        // Only hides the panel; the rows stay until the next ShowRewardInfo clears them.
        mainPanel.SetActive(false);
    }
}
