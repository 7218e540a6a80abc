/*
 * Shared base for race-screen UIs. It holds the level, ranking and car state that subclasses fill
 * in, plus helpers that instantiate grid columns, items and an overlay item under a parent
 * transform. scale_x is computed once in Awake from the UI camera's pixel size divided by 4/3 and
 * is used to space grid columns horizontally, so Awake must run before CreateNewGrid. The user,
 * car port and manager properties fetch their singletons on every access rather than caching them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using static zenvodor.protocol.c2ss;
using static zenvodor.protocol.ss2c;
using zenvodor.app.scene;
using Object = UnityEngine.Object;

public class UIRaceBase : UIBase
{
    /// <summary>
    /// Car IDs chosen for the race. UIRaceStartBase reads index 0 for hurdle races and indices 0 to
    /// 2 for relay races.
    /// </summary>
    protected List<uint> carIDs = new List<uint>();

    /// <summary> 竞技场ID，service提供. </summary>
    protected UInt32 m_RacingID;

    /// <summary> 关卡ID </summary>
    protected int levelIndex;

    /// <summary> 大关卡ID </summary>
    protected int bigLevelIndex;

    /// <summary> 当前关卡数据 </summary>
    protected LevelDataInfo currentLevelData;

    /// <summary> 客户端竞技场元素. </summary>
    protected ClientCompetitionEle hk;

    /// <summary> 关卡数据. </summary>
    protected List<LevelDataInfo> m_LevelData;

    /// <summary> 关卡排行榜数据. </summary>
    protected LevelRankInfo hl;

    /// <summary> 用于特殊关卡往往赛事，如航海图，一帆风顺等. </summary>
    protected float param;
    /// <summary>
    /// Horizontal spacing factor from GetCurrentZoom, set in Awake.
    /// </summary>
    protected float scale_x;

    /// <summary> 当前车辆的包装器. </summary>
    protected UICarPort m_CarPort
    {
        get
        {
            return UICarPort.Singleton();
        }
    }

    /// <summary> 当前登录用户信息. </summary>
    protected DataUserInstance m_UserInstance
    {
        get
        {
            return DataUserManager.Singleton().GetUserInstance();
        }
    }

    /// <summary> 当前登录用户信息. </summary>
    protected DataUserInfo m_UserInfo
    {
        get
        {
            return DataUserManager.Singleton().GetUserInfo();
        }
    }

    /// <summary> 用户管理器. </summary>
    protected DataUserManager userManager
    {
        get { return DataUserManager.Singleton(); }
    }

    protected virtual void Awake()
    {
        scale_x = GetCurrentZoom();
    }

    protected float GetCurrentZoom()
    {
        // Depends on a scene object named UICamera_0 existing at the time this runs.
        Camera uiCamera = GameObject.Find("UICamera_0").camera;

        float currentZoom = uiCamera.pixelWidth / uiCamera.pixelHeight / 1.333333333333333f;

        return currentZoom;
    }

    /// <summary>
    /// 创建一列.
    /// </summary>
    /// <param name="gridPrefab"> 列，UIGrid. </param>
    /// <param name="gridIndex"> 列索引. </param>
    /// <param name="parentTrans"> Transform, 在另外一个对象上创建. </param>
    /// <returns>UIGrid.</returns>
    protected UIGrid CreateNewGrid(Object gridPrefab, int gridIndex, Transform parentTrans)
    {
        // A null prefab is logged and returns null, so callers must handle a null grid.
        if (gridPrefab == null)
        {
            LogManager.Log("Waring:NO Grid Prefab!");
            return null;
        }

        GameObject go = Object.Instantiate(gridPrefab) as GameObject;
        go.name = gridIndex.ToString();

        NGUITools.SetLayer(go, parentTrans.gameObject.layer);
        go.transform.parent = parentTrans;
        go.transform.localScale = Vector3.one;
        // Columns are spaced 2200 units apart, scaled by scale_x, with index 1 at x 0; for
        // example, index 3 lands at 4400 * scale_x. The y offset of -75 is shared by all columns.
        go.transform.localPosition = new Vector3(2200 * (gridIndex - 1) * scale_x, -75, 0.1f);

        return go.GetComponent<UIGrid>();
    }

    /// <summary>
    /// 创建一个物品.
    /// </summary>
    /// <param name="itemPrefab">.</param>
    /// <param name="itemID"> 物品索引. </param>
    /// <param name="parentTrans"> Transform. </param>
    /// <param name="itemScale"> 缩放大小. </param>
    /// <param name="itemPos"> 位置. </param>
    /// <returns>UIGrid.</returns>
    protected GameObject CreateNewItem(Object itemPrefab, uint itemID, Transform parentTrans, Vector3 itemScale = default(Vector3), Vector3 itemPos = default(Vector3))
    {
        if (itemPrefab == null)
        {
            Debug.LogError("Waring:NO Item Prefab!");
            return null;
        }

        GameObject go = (GameObject)Object.Instantiate(itemPrefab);
        go.transform.parent = parentTrans;

        NGUITools.SetLayer(go, parentTrans.gameObject.layer);
        // A zero argument, including the default, is replaced by Vector3.one for both position and
        // scale. An item therefore cannot be placed exactly at the origin through this parameter.
        go.transform.localPosition = itemPos == Vector3.zero ? Vector3.one : itemPos;
        go.transform.localScale = itemScale == Vector3.zero ? Vector3.one : itemScale;
        go.name = itemID.ToString();

        return go;
    }

    /// <summary>
    /// Instantiates an overlay item at the parent's origin with unit scale and always names it
    /// ZAlphaItem; a null prefab is logged and returns null.
    /// </summary>
    protected GameObject CreateNewAlphaItem(Object item_AlphaPrefab, Transform parentTrans)
    {
        if (item_AlphaPrefab == null)
        {
            LogManager.Log("Waring:NO Item_Alpha Prefab!");
            return null;
        }
        
        GameObject go = (GameObject)Object.Instantiate(item_AlphaPrefab);
        go.transform.parent = parentTrans;

        NGUITools.SetLayer(go, parentTrans.gameObject.layer);
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
        go.name = "ZAlphaItem";

        return go;
    }
}
