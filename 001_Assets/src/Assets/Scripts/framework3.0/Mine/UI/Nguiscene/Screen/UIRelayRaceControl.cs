/*
 * Lets the player pick three cars for a relay race and start it. ShowUI gets the car list from the
 * caller's RaceInfo, or with no argument from the list saved in PlayerPrefs; if fewer than three
 * cars were saved, it asks the car port for cars instead. RefreshCarPanel then draws the three
 * slots. Clicking any slot opens the car-selection screen with a RaceInfo that shares the current
 * list. The start button goes ahead only with three cars: it saves the IDs together with the user
 * ID and opens the relay start screen with the list.
 */
using System.Collections.Generic;
using zenvodor.app.scene;
using UnityEngine;

public class UIRelayRaceControl : UIBase
{
    /// <summary>
    /// 车辆按钮
    /// </summary>
    public UIButton button_1;
    public UIButton button_2;
    public UIButton button_3;
    /// <summary>
    /// 开始游戏按钮
    /// </summary>
    public UIButton startGame;
    /// <summary>
    /// 参加比赛至少拥有的数量文字描述
    /// </summary>
    public UILabel introLabel;
    //车辆IDS
    private List<uint> carIDs;
    //车辆配置文件单件
    private DataConfigCar configCarInstance;
    //玩家信息
    private DataUserInfo userInfo;
    //赛事信息
    private RaceInfo raceInfo;

    private List<ClientCompetitionEle> m_ServerRelayInfo;

    void Start()
    {
        UIEventListener.Get(button_1.gameObject).onClick = OpenSelectCarInterface;
        UIEventListener.Get(button_2.gameObject).onClick = OpenSelectCarInterface;
        UIEventListener.Get(button_3.gameObject).onClick = OpenSelectCarInterface;
        UIEventListener.Get(startGame.gameObject).onClick = StartGameButtonOnClick;
        SetTitle("赛车选择");
        showGuide();
    }

    private void showGuide()
    {
        // The three tutorial steps are bits in GuideFlag, checked in order. The first unset bit is
        // set, its guide id is shown and the method returns, so each Start advances at most one
        // step. When all three bits are set, no guide is shown.
        if((UIGuideManager.GUIDE_Relay_1 & UIGuideManager.GuideFlag) <= 0)
        {
            UIGuideManager.Singleton().setGuideFlag(UIGuideManager.GUIDE_Relay_1);
            UIGuideManager.Singleton().setCurGuideId(1011);
            UIGuideManager.Singleton().showGuide();
            return;
        }

        if ((UIGuideManager.GUIDE_Relay_2 & UIGuideManager.GuideFlag) <= 0)
        {
            UIGuideManager.Singleton().setGuideFlag(UIGuideManager.GUIDE_Relay_2);
            UIGuideManager.Singleton().setCurGuideId(1021);
            UIGuideManager.Singleton().showGuide();
            return;
        }

        if ((UIGuideManager.GUIDE_Relay_3 & UIGuideManager.GuideFlag) <= 0)
        {
            UIGuideManager.Singleton().setGuideFlag(UIGuideManager.GUIDE_Relay_3);
            UIGuideManager.Singleton().setCurGuideId(1031);
            UIGuideManager.Singleton().showGuide();
            return;
        }
    }

    void Update()
    {

    }



    public override void ShowUI(object pSender)
    {
        base.ShowUI(pSender);

        // User info and the car config are fetched once and reused on later calls.
        if (userInfo == null)
        {
            userInfo = DataUserManager.Singleton().GetUserInfo();
        }

        if (configCarInstance == null)
        {
            configCarInstance = DataConfigCar.Singleton();
        }

        // No argument means a fresh entry. The saved selection is used unless it has fewer than
        // three cars, in which case the car port is asked for cars with the arguments 3 and 0.
        if (pSender == null)
        {
            carIDs = GetSavedCarIDs();
            if (carIDs.Count < 3)
            {
                carIDs = UICarPort.Singleton().GetCarWithPerformance(3, 0);
            }
        }
        else
        {
            // On return with a RaceInfo, the selection stored there replaces the current list;
            // pSender has to be a RaceInfo in this branch.
            raceInfo = pSender as RaceInfo;
            carIDs = raceInfo.selectedCarIDs;
        }
        RefreshCarPanel();
    }

    //刷新车辆面板
    private void RefreshCarPanel()
    {
        // Slots fill from the left, one per car. A count above three matches no branch, so the
        // buttons keep their previous state while the label still shows the count.
        if (carIDs.Count == 0)
        {
            FreshButton(button_1.gameObject, null, false);
            FreshButton(button_2.gameObject, null, false);
            FreshButton(button_3.gameObject, null, false);
        }
        else if (carIDs.Count == 1)
        {
            FreshButton(button_1.gameObject, configCarInstance.getCarConfigInfo(carIDs[0]), true);
            FreshButton(button_2.gameObject, null, false);
            FreshButton(button_3.gameObject, null, false);
        }
        else if (carIDs.Count == 2)
        {
            FreshButton(button_1.gameObject, configCarInstance.getCarConfigInfo(carIDs[0]), true);
            FreshButton(button_2.gameObject, configCarInstance.getCarConfigInfo(carIDs[1]), true);
            FreshButton(button_3.gameObject, null, false);
        }
        else if (carIDs.Count == 3)
        {
            FreshButton(button_1.gameObject, configCarInstance.getCarConfigInfo(carIDs[0]), true);
            FreshButton(button_2.gameObject, configCarInstance.getCarConfigInfo(carIDs[1]), true);
            FreshButton(button_3.gameObject, configCarInstance.getCarConfigInfo(carIDs[2]), true);
        }

        // For example, two cars give "已拥有 2/3".
        introLabel.text = "已拥有 " + carIDs.Count + "/3";
    }

    private void FreshButton(GameObject button, CarConfigInfo carInfo, bool isShow)
    {
        // Panel_1 is the empty-slot view and Panel_2 the car view; carInfo is read only when
        // isShow is true.
        GameObject panel_1 = button.transform.FindChild("Panel_1").gameObject;
        GameObject panel_2 = button.transform.FindChild("Panel_2").gameObject;
        if (isShow)
        {
            panel_1.SetActive(false);
            panel_2.SetActive(true);
            panel_2.transform.FindChild("CarNameLabel").GetComponent<UILabel>().text = carInfo.Name;
            panel_2.transform.FindChild("LevelLabel").GetComponent<UILabel>().text = GetQuality(carInfo.Quality);
            Texture t = ResourcesManager.Singleton().LoadCarTextureIconInResources(carInfo.Icon);
            UITexture tex = panel_2.GetComponentInChildren<UITexture>();
            // When the car's icon does not load, the texture named "default" is used instead.
            if (t != null)
            {
                tex.mainTexture = t;
                tex.MakePixelPerfect();
            }
            else
            {
                t = ResourcesManager.Singleton().LoadCarTextureIconInResources("default");
                tex.mainTexture = t;
                tex.MakePixelPerfect();
            }
        }
        else
        {
            panel_1.SetActive(true);
            panel_2.SetActive(false);
        }
    }

    /// <summary>
    /// 开始游戏
    /// </summary>
    /// <param name="arg"></param>
    void StartGameButtonOnClick(object arg)
    {
        LogManager.Log("开始游戏！");
        // With fewer than three cars, a localized hint is shown and the race does not start.
        if (carIDs.Count < 3)
        {
            SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, new UITipShowInfo(Localization.Get("UITIP_HINT"), Localization.Get("RACE_RELAY_NOENOUGHCAR"), new string[] { Localization.Get("UITIP_SUBMIT") }));
        }
        else
        {
            // Saved first so that the next ShowUI without an argument restores this selection.
            SaveCarIDs();
            ShowUIInfo info = new ShowUIInfo();
            info.UIName = "UIRelayRacingStartInterface";
            info.pSender = carIDs;
            SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, info);
        }
    }
    /// <summary>
    /// 获取车辆优劣描述
    /// </summary>
    /// <param name="quality"></param>
    /// <returns></returns>
    private string GetQuality(int quality)
    {
        string str = string.Empty;
        // Quality 1 to 6 maps to grades C through SSS; any other value gives an empty label.
        switch (quality)
        {
            case 1:
                str = "C级";
                break;
            case 2:
                str = "B级";
                break;
            case 3:
                str = "A级";
                break;
            case 4:
                str = "S级";
                break;
            case 5:
                str = "SS级";
                break;
            case 6:
                str = "SSS级";
                break;
            default:
                break;
        }
        return str;
    }

    /// <summary>
    /// 打开选择车辆界面
    /// </summary>
    /// <param name="button"></param>
    void OpenSelectCarInterface(GameObject button)
    {
        // The first slot click creates a relay RaceInfo with quality 0; later clicks reuse it and
        // only update its car list.
        if (raceInfo == null)
        {
            raceInfo = new RaceInfo();
            raceInfo.competitionType = CompetitionType.RACE_RELAY;
            raceInfo.carQuality = 0;
        }
        // This assigns the same list object, not a copy.
        raceInfo.selectedCarIDs = carIDs;
        ShowUIInfo info = new ShowUIInfo();
        info.UIName = "UIRelayRaceSelectionCar";
        info.pSender = raceInfo;
        SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, info);
    }
    /// <summary>
    /// 保存用户车辆
    /// </summary>
    private void SaveCarIDs()
    {
        // Format: the user ID, then the car IDs, all comma-separated; user 42 with cars 7, 8 and 9
        // gives "42,7,8,9".
        string str = userInfo.ID + ",";    //保存如：用户ID,车辆ID列表
        for (int i = 0; i < carIDs.Count; i++)
        {
            str += carIDs[i].ToString();
            if (i != carIDs.Count - 1)
            {
                str += ",";
            }
        }
        LogManager.Log("carIDString:" + str);
        PlayerPrefs.DeleteKey("CarIDs");
        PlayerPrefs.SetString("CarIDs", str);
    }

    /// <summary>
    /// 获取本地用户车辆id
    /// </summary>
    /// <returns></returns>
    private List<uint> GetSavedCarIDs()
    {
        List<uint> list = new List<uint>();
        // GetString returns an empty string for a missing key, which leaves str null and the
        // returned list empty.
        string carIDString = PlayerPrefs.GetString("CarIDs");
        string[] str = null;
        if (!string.IsNullOrEmpty(carIDString))
        {
            str = carIDString.Split(',');
        }
        if (str != null && str.Length != 0)
        {
            for (int i = 0; i < str.Length; i++)
            {
                // The first field must match the current user's ID, or the saved list is
                // discarded: "42,7,8,9" yields [7, 8, 9] for user 42 and an empty list for user
                // 43.
                if (i == 0 && uint.Parse(str[i]) != userInfo.ID)
                {
                    return list;
                }
                // Field 0 is the user ID and empty fields are skipped; every other field must
                // parse as a uint, or uint.Parse throws.
                if (!string.IsNullOrEmpty(str[i]) && i != 0)
                {
                    list.Add(uint.Parse(str[i]));
                }
            }
        }
        return list;
    }

    //界面返回功能
    void OnClickReturn()
    {
        LogManager.Log("返回！");
        // Hides the relay screen under the name UIRelayRaceInterface.
        SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_UI, "UIRelayRaceInterface");
    }
}
