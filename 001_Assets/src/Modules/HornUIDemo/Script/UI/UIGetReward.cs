/*
 * Shows a popup of rewards. ShowUI accepts a list, a single RewardElemInfo or a RewardListInfo,
 * which also carries a callback. It fills m_InfoList and creates one UIGetRewardItem per entry
 * under ItemGrid. The OK button runs the stored callback, if any, and then hides the popup.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// 获得物品排告栏及详情
/// </summary>
public class UIGetReward : UIBase
{
    public UIButton OKButton;//确定按钮
    public UIGrid ItemGrid;//物品排告栏
    public UIGetRewardItem ItemPrefab;//物品预制

    int count;//物品数量
    RegistFunction m_callback;
    //物品列表 通过showui把值赋值过来
    List<RewardElemInfo> m_InfoList = new List<RewardElemInfo>();
    public override void ShowUI(object pSender)
    {
        // In the list cases m_InfoList is the sender's own list, so clearing it here empties that
        // list from an earlier call.
        m_InfoList.Clear();
        base.ShowUI(pSender);
        //把奖品信息显示出来
        if (pSender is List<RewardElemInfo>)//判断奖励数据是否为集合
        {
            // Takes the caller's list by reference; no copy is made.
            m_InfoList = pSender as List<RewardElemInfo>;
            createList();
            return;
        }
        else if (pSender is RewardElemInfo)//判断奖励数据是否为单一对象
        {
            var info = pSender as RewardElemInfo;
            m_InfoList.Add(info);
            createList();
            return;
        }
        else if (pSender is RewardListInfo)
        {
            var info = pSender as RewardListInfo;
            m_InfoList = info.m_list;
            // m_callback is only assigned here, so other sender types keep any callback left from
            // a previous call.
            m_callback = info.m_callback;
            createList();
            return;
        }
    }

    void createList()
    {
        count = m_InfoList.Count;
        // An empty list creates no items and skips Reposition.
        if (count <= 0)
            return;
        for (int i = 0; i < count; i++)
        {
            CreateItem(i);
        }
        // Repositions once after every item is attached, so the grid lays them all out together.
        ItemGrid.Reposition();
    }

    //创建每一格奖励物品
    private UIGetRewardItem CreateItem(int index)
    {
        UIGetRewardItem item = (UIGetRewardItem)UnityEngine.Object.Instantiate(ItemPrefab);
        GameObjectTool.AttachToFatherWithRestore(item.gameObject, ItemGrid.gameObject);
        // Puts the item on the grid's layer so it renders with the grid; the items are named
        // Item0, Item1, and so on.
        NGUITools.SetLayer(item.gameObject, ItemGrid.gameObject.layer);
        item.name = "Item" + index;
        item.show(m_InfoList[index]);
        return item;
    }

    //确认按钮的方法
    public void OKButtonOnClick()
    {
        //用来验证注册方法 在dispatchEvent的时候会嗲用到这个方法 可以注释掉 随之也要注释掉这个方法和里面用到的变量
        LogManager.Log("按钮注册成功：点击确定按钮！");
        if (m_callback != null)
        {
            // The callback gets this panel before the hide event is sent.
            m_callback(this);
        }
        SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_UI, "UIGetReward");
    }
}

public class RewardListInfo
{
    public List<RewardElemInfo> m_list = new List<RewardElemInfo>();
    public RegistFunction m_callback;
    public RewardElemInfo Get(int index)
    {
        // An out-of-range index returns null instead of throwing.
        if (index >= m_list.Count || index < 0)
        {
            return null;
        }
        return m_list[index];
    }
}
