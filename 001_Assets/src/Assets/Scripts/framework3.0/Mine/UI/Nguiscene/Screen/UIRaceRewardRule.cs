/*
 * Shows a reward-rule table for a race. ShowUI receives a list of rank reward entries and takes
 * the competition type from the first entry. Start then wires the close button and builds one grid
 * row per reward tier. Each row is a clone of the item prefab under the grid, filled according to
 * the competition type, and the grid lays the rows out at the end. Rows are built only in Start,
 * so ShowUI has to supply the data before Start runs, or the table stays empty.
 */
using System;
using System.Collections.Generic;
using zenvodor.app.scene;
using UnityEngine;
using Object = UnityEngine.Object;

public class UIRaceRewardRule : UIBase
{
    public UIGrid uiGrid;
    public UIScrollView scrollView;
    public UIButton closeButton;

    public Object itemPrefab;

    /// <summary>
    /// Taken from the first entry's MainType; it stays at the enum's default until ShowUI receives
    /// a non-empty list.
    /// </summary>
    private CompetitionType competitionType;
    private List<RankDataInfo> ranksRwardInfo;

    void Start()
    {
        UIEventListener.Get(closeButton.gameObject).onClick = CloseButtonOnClick;
        InitRankRewardInfo();
    }

    void Update()
    {

    }

    public override void ShowUI(object pSender)
    {
        ranksRwardInfo = pSender as List<RankDataInfo>;
        if (ranksRwardInfo != null && ranksRwardInfo.Count != 0)
        {
            // Enum.Parse on the string form accepts either a member name or a numeric value, so
            // whichever form MainType prints as maps onto CompetitionType.
            competitionType = (CompetitionType)Enum.Parse(typeof(CompetitionType), ranksRwardInfo[0].MainType.ToString());
        }
        LogManager.Log("赛事类型：" + competitionType);
    }

    private void InitRankRewardInfo()
    {
        // With missing or empty data, no rows are created and the grid is not repositioned.
        if (ranksRwardInfo == null || ranksRwardInfo.Count == 0)
        {
            return;
        }
        GameObject item;
        string itemString = string.Empty;
        if (competitionType == CompetitionType.RACE_DAILY)
        {
            for (int i = 0; i < ranksRwardInfo.Count; i++)
            {
                item = CreateNewItem(i);
                // Score bands: one bound prints as "100分" and two bounds as "100-200分"; any other
                // length leaves the prefab's label text as it is.
                if (ranksRwardInfo[i].RankUInt.Length == 1)
                {
                    item.transform.FindChild("RankLabel").GetComponent<UILabel>().text = ranksRwardInfo[i].RankUInt[0].ToString() + "分";
                }
                else if (ranksRwardInfo[i].RankUInt.Length == 2)
                {
                    item.transform.FindChild("RankLabel").GetComponent<UILabel>().text = ranksRwardInfo[i].RankUInt[0].ToString() + "-" + ranksRwardInfo[i].RankUInt[1].ToString() + "分";
                }
                item.transform.FindChild("RewardLabel").GetComponent<UILabel>().text = ranksRwardInfo[i].RewardValue[0].ToString();
            }
        }
        else if (competitionType == CompetitionType.RACE_AUTHENTIC)
        {
            // Authentic races use only the first entry, with one row per element of its Rank
            // array; RankIntro and RewardValue are read at the same index.
            for (int i = 0; i < ranksRwardInfo[0].Rank.Length; i++)
            {
                item = CreateNewItem(i);
                // The first four rows get an NGUI colour tag prefix. Later rows fall to default,
                // which leaves itemString unchanged, so they keep the fourth row's prefix.
                switch (i + 1)
                {
                    case 1:
                        itemString = "[d776f5]";
                        break;
                    case 2:
                        itemString = "[f3bd0d]";
                        break;
                    case 3:
                        itemString = "[53a4ff]";
                        break;
                    case 4:
                        itemString = "[c7b280]";
                        break;
                    default:
                        break;
                }
                item.transform.FindChild("RankLabel").GetComponent<UILabel>().text = itemString + ranksRwardInfo[0].RankIntro[i];
                item.transform.FindChild("RewardLabel").GetComponent<UILabel>().text = ranksRwardInfo[0].RewardValue[i].ToString();
                // The row's collider is switched off when the first entry's RankUInt has seven or
                // fewer values.
                if (ranksRwardInfo[0].RankUInt.Length <= 7)
                {
                    item.transform.GetComponent<BoxCollider>().enabled = false;
                }
                // Backgrounds alternate: rows 0, 2, 4 use BgSprite_1 and rows 1, 3, 5 use
                // BgSprite_2.
                if (i % 2 == 0)
                {
                    item.transform.FindChild("BgSprite_1").gameObject.SetActive(true);
                    item.transform.FindChild("BgSprite_2").gameObject.SetActive(false);
                }
                else
                {
                    item.transform.FindChild("BgSprite_1").gameObject.SetActive(false);
                    item.transform.FindChild("BgSprite_2").gameObject.SetActive(true);
                }
            }
        }
        // Lays out the newly parented rows; without this they all sit at the local origin set in
        // CreateNewItem.
        uiGrid.Reposition();
    }

    //界面关闭按钮
    void CloseButtonOnClick(object arg)
    {
        LogManager.Log("关闭界面！");
        // Asks the UI system to hide this screen under the name UIRewardRuleInterface instead of
        // destroying it here.
        SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_UI, "UIRewardRuleInterface");
    }

    /// <summary>
    /// Clones the prefab under the grid, copies the grid's layer, resets local position and scale
    /// after reparenting, and names the clone by its row index, e.g. "0", "1". When no prefab is
    /// assigned, it logs an error and returns null.
    /// </summary>
    private GameObject CreateNewItem(int itemID)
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
        item.name = itemID.ToString();
        return item;
    }
}
