/*
 * Shows a player's profile: name, ID, title icon, score, VIP badge, crowns, signature, girl slots,
 * a browsable car port and an add or remove friend button. ShowUI takes the player's id, asks
 * FriendsDataManager for details and schedules a timeout check. When a detail event with the same
 * char_id arrives, OnPlayerDetailInfo stores it in m_info, picks the best car, sets up the car
 * port if the "Scene_Player" object already exists (otherwise the level-finish listener does it)
 * and redraws. Event handlers are registered in OnEnable and removed in OnDisable.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using System;

/// <summary>
/// 用户信息页面
/// </summary>
public class UIPlayerInfoPanel : UIBase
{
	public UITexture m_playerIcon;
	public UITexture m_titleIcon;
	public UILabel m_playerName;
	public UISprite m_playerVipIcon;
	public UISprite m_playerVip;
	public UILabel m_playerID;
	public UILabel m_pvpScore;
	public UILabel m_PK_win_rate;
	public UILabel m_social_status;
	public UILabel m_carScore;
	public UILabel m_carName;
	public List<GameObject> m_carQuality;
	public UIButton m_btnAddFriend;
	public UIGrid m_girlGrid;
	public UILabel m_goldCrown;
	public UILabel m_silverCrown;
	public UILabel m_copperCrown;
	public ShowCurrentPagePointsControl m_showPageScript;
	public UILabel m_signLabel;
	public GameObject m_signObj;
	public UISprite m_QiPao;
	
	/// <summary>
	/// Taken from the UIFriendCarPort singleton in OnHandleListenInitLevelFinish; until then the
	/// left and right clicks only log errors.
	/// </summary>
	private UIFriendCarPort		m_CarPort;
	/// <summary>
	/// Quality marker now shown, so it can be hidden before the next car's marker is shown.
	/// </summary>
	private GameObject 			m_beforeQuality;
	/// <summary>
	/// Player being shown; set by ShowUI and matched against incoming detail and friend results.
	/// </summary>
	private uint 				m_char_id = 0;
	/// <summary>
	/// Index into m_info.car_list of the car with the highest carConfig.Order; stays 0 when the
	/// list is empty.
	/// </summary>
	private int					bestIndex = 0;
	private PlayerDetailInfo 	m_info;
	private bool				isSelf = false;
	
	/// <summary>
	/// Number of girl slots used, the smaller of the model type count and the grid's child count.
	/// </summary>
	private int girlCount;
	
	/// <summary>
	/// Used only in the timeout tip; ReceivePlayerID records the last detail id received, matching
	/// or not.
	/// </summary>
	private uint RequestPlayerID = 0;
	private uint ReceivePlayerID = 0;
	
	#region MonoBehaviour interface

	void Awake()
	{
		//加载场景
		DataLevelSendInfo pSendInfo = new DataLevelSendInfo();
		pSendInfo.ID = 1001;
		pSendInfo.MainType = 12;
		pSendInfo.SubType = 0;
		pSendInfo.MapPrefab = "Scene_Player";
		this.SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_INIT_LEVEL,pSendInfo);
		
		// Taking the minimum keeps both girl loops inside both lists: 5 model types and 4 grid
		// children give 4 slots.
		girlCount = Mathf.Min(DataConfigModel.Singleton().m_typeList.Count,m_girlGrid.transform.childCount);
	}

	// Use this for initialization
	void Start ()
	{
		SetTitle("玩家信息");
		//初始化数据
		isSelf = m_char_id == DataUserManager.Singleton().GetUserInfo().ID;

		m_showPageScript.toggleSpan = 100f;
		m_showPageScript.ShowSwitchButton = true;
		// Stays 0 until GetBestIndex sets it to the car count.
		m_showPageScript.PageCount = 0;
		
		// With no details yet, ShowInfo takes the empty branch and clears the labels.
		ShowInfo();
	}

	void OnEnable()
	{
		this.RegistEvent(GameEvent.WebEvent.kMSGIDX_REP_FRIEND_OP_RESULT, OnFriendOPResult);
		this.RegistEvent(GameEvent.EventFriend.EVENT_PLAYER_DETAIL_INFO, OnPlayerDetailInfo);

		// 侦听头像图片更新已经下载完毕事件 
		this.RegistEvent(GameEvent.EventTencent.Event_Tencent_REP_LoadedPortrait, OnHandleLoadedPortrait);
		this.RegistListen(GameEvent.FightingEvent.EVENT_FIGHT_INIT_LEVEL_FINISH, OnHandleListenInitLevelFinish);

		this.RegistListen(GameEvent.WebEvent.EVENT_WEB_RELOGIN_FINISH, OnHandleReloginFinish);
	}

	void OnDisable()
	{
		this.UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REP_FRIEND_OP_RESULT,OnFriendOPResult);

		this.UnRegistEvent(GameEvent.EventFriend.EVENT_PLAYER_DETAIL_INFO, OnPlayerDetailInfo);
		this.UnRegistEvent(GameEvent.EventTencent.Event_Tencent_REP_LoadedPortrait, OnHandleLoadedPortrait);
		this.UnRegistListen(GameEvent.FightingEvent.EVENT_FIGHT_INIT_LEVEL_FINISH, OnHandleListenInitLevelFinish);
		
		this.UnRegistListen(GameEvent.WebEvent.EVENT_WEB_RELOGIN_FINISH, OnHandleReloginFinish);
	}
	
	/// <summary>
	/// After a relogin the request is repeated only if no details have arrived; a loaded page is
	/// not refreshed.
	/// </summary>
	private object OnHandleReloginFinish(object pSender)
	{
		if(this.m_info == null)
		{
			FriendsDataManager.Instance.ReqGetPlayerDetail(m_char_id,true);
		}
		return null;
	}

	/// <summary>
	/// 对UI界面赋值
	/// </summary>
	public override void ShowUI(object pSender)
	{
		base.ShowUI(pSender);
		// A null sender sends no request, schedules no check and plays no sound.
		if (pSender == null)
		{
			return;
		}
		// The sender must be a boxed uint; any other type throws at this unbox.
		m_char_id = (uint)pSender;
		FriendsDataManager.Instance.ReqGetPlayerDetail(m_char_id,true);
		RequestPlayerID = m_char_id;
		// Runs once after 30 seconds and shows a tip only if m_info is still null; each ShowUI
		// call schedules another check.
		Invoke("RefreshPlayerInfo",30);

		SoundManager.Singleton().m_SoundEffect.Play(SoundID.BUTTON_BuyCar);
	}
	
	//刷新玩家信息
	private void ShowInfo()
	{
		// Hidden on the player's own profile; for others UpdateRelation then sets its label or
		// hides it.
		m_btnAddFriend.gameObject.SetActive(!isSelf);
		//加好友 or 删好友
		this.UpdateRelation();
		if(m_info != null)
		{
			SetPortraitWithPic();
			
			// Title is chosen by pvp_score.
			TitleConfigInfo title = DataConfigTitle.Singleton().GetInfoByValue(m_info.pvp_score);
			//等阶icon
			m_titleIcon.mainTexture = ResourcesManager.Singleton().LoadIconTitleTexture(title.icon, true);
			m_titleIcon.MakePixelPerfect();
			//玩家名字
			m_playerName.text 		= m_info.name;
			//ID
			m_playerID.text			= "ID : " + m_char_id.ToString();
			//top等阶和pvp积分相等，由服务器推送
			m_pvpScore.text			= m_info.pvp_score.ToString();
			//信用度
			m_social_status.text		= AwardTool.ChangeValue(m_info.morale);
			//胜率=pk胜率
			m_PK_win_rate.text = m_info.win_rate == 0? "未有胜场":m_info.win_rate.ToString() + "%";
			//签名
			m_signLabel.text = m_info.sign_name != string.Empty  ? m_info.sign_name : Localization.Get("SIGN_1");
			// Width grows with the signature: 10 characters at font size 20 give 10 * 20 + 100 =
			// 300.
			m_QiPao.width = (int)(m_signLabel.text.Length * m_signLabel.fontSize)+100;
			
			bool showVip = m_info.vip_level > 0;
			m_playerVipIcon.gameObject.SetActive(showVip);
			m_playerVip.gameObject.SetActive(showVip);

			if(showVip)
			{
				// Levels 1 to 3 use "vip1", 4 to 6 "vip2", 7 to 9 "vip3" and 10 or more "vip4";
				// the second sprite is named by the level number itself.
				m_playerVipIcon.spriteName = "vip" + (m_info.vip_level <= 3? "1":(m_info.vip_level <= 6? "2":(m_info.vip_level <= 9? "3":"4")));
				m_playerVip.spriteName = m_info.vip_level.ToString();
				m_playerVip.MakePixelPerfect();
			}

			//勋章
			m_copperCrown.text = m_info.crown[0].ToString();
			// crown holds copper at 0, silver at 1 and gold at 2, so it needs at least three
			// entries.
			m_silverCrown.text = m_info.crown[1].ToString();
			m_goldCrown.text = m_info.crown[2].ToString();

			//女孩
			ShowGirlList();
		}
		else
		{
			// Without details, name and ID are blanked and counts show zero, but title icon,
			// score, VIP and signature keep their previous values.
			m_playerName.text = string.Empty;
			m_playerID.text = string.Empty;
			m_social_status.text = "0";
			m_PK_win_rate.text = "0%";
			m_copperCrown.text ="0";
			m_silverCrown.text = "0";
			m_goldCrown.text = "0";
			this.HideGirlList();
		}
	}

	/// <summary>
	/// Sorts a copy of car_list by descending Order and finds the first sorted car in the original
	/// list: Orders [3, 7, 5] sort to [7, 5, 3], giving bestIndex 1. An empty list makes
	/// sortedList[0] throw, which is caught, leaving 0.
	/// </summary>
	private void GetBestIndex()
	{
		List<PlayerCarInfo> sortedList = new List<PlayerCarInfo>(m_info.car_list);
		sortedList.Sort(new PlayerCarInfoSortor());
		
		bestIndex = 0;
		try{
			bestIndex = m_info.car_list.IndexOf(sortedList[0]);
		}catch(Exception){}
		
		m_showPageScript.PageCount = m_info.car_list.Count;
		m_showPageScript.CurrentPage = bestIndex;
	}

	/// <summary>
	/// Orders cars by carConfig.Order, highest first; equal orders return 0, and List.Sort is
	/// unstable, so their relative order is not fixed.
	/// </summary>
	public class PlayerCarInfoSortor : IComparer<PlayerCarInfo>
	{
		public int Compare(PlayerCarInfo x, PlayerCarInfo y)
		{
			if(y.carConfig.Order > x.carConfig.Order)
				return 1;
			else if(y.carConfig.Order < x.carConfig.Order)
				return -1;
			else
				return 0;
		}
	}
	
	//刷新女孩列表信息
	private void ShowGirlList()
	{
		UIPlayerGirlItem script;
		int j = 0;
		for(int i = 0;i < girlCount;i++)
		{
			Transform child = m_girlGrid.transform.GetChild(i);
			if(child == null)
				break;

			script = child.GetComponent<UIPlayerGirlItem>() ;
			if(script == null)
				continue;

			script.name = "girl-" + i;

			if(i + 1 > girlCount)
			{
				script.gameObject.SetActive(false);
				continue;
			}
			
			script.gameObject.SetActive(true);
			ModelConfigInfo cModel = DataConfigModel.Singleton().m_typeList[i] as ModelConfigInfo;
			// girl_list is indexed by j, the count of opened models seen so far, while
			// look_girl_info is indexed by slot i: with models A, B, C and only A and C opened,
			// slot 0 gets girl_list[0] and slot 2 gets girl_list[1].
			if (m_info.open_girlDic.ContainsKey(cModel.MainID))
			{
				script.ShowInfo(m_info.car_girl_data.look_girl_info[i],m_info.girl_list[j]);
				j ++;
			}
			else
			{
				// An unopened model's slot gets null and its model config.
				script.ShowInfo(null,cModel);
			}
		}
		// Lays the grid out again after slots were activated.
		m_girlGrid.Reposition();
	}

	//隐藏女孩列表
	private void HideGirlList()
	{
		// Deactivates each slot up to girlCount, used when no details are loaded.
		UIPlayerGirlItem script;
		int j = 0;
		for(int i = 0;i < girlCount;i++)
		{
			Transform child = m_girlGrid.transform.GetChild(i);
			if(child == null)
				continue;
			
			script = child.GetComponent<UIPlayerGirlItem>() ;
			if(script != null)
			{
				script.gameObject.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// 刷新是否为好友
	/// </summary>
	private void UpdateRelation()
	{
		// The own profile's button is already hidden by ShowInfo.
		if(isSelf)
			return;
		
		bool isFriend = FriendsDataManager.Instance.IsFriends(m_char_id);
		if (isFriend) 
		{
			// Friend_CanDel decides whether a friend gets a delete button or no button at all.
			if (DataConfigGame.Friend_CanDel)
			{
				m_btnAddFriend.gameObject.SetActive(true);
				m_btnAddFriend.GetComponentInChildren<UILabel>().text = "删好友";
			}
			else
			{
				m_btnAddFriend.gameObject.SetActive(false);
			}
		}
		else
		{
			m_btnAddFriend.gameObject.SetActive(true);
			m_btnAddFriend.GetComponentInChildren<UILabel>().text = "加好友";
		}
	}

	//刷新当前展示车的属性
	private void ShowCarInfo(PlayerCarInfo carInfo)
	{
		m_carScore.text = carInfo.score.ToString();

		m_carName.text = carInfo.carConfig.Name;

		if(m_beforeQuality != null)
		{
			m_beforeQuality.SetActive(false);	
		}
		// Quality is 1-based: Quality 1 uses m_carQuality[0]; 0 or a value above the list count
		// throws.
		m_beforeQuality = m_carQuality[carInfo.carConfig.Quality-1];
		m_beforeQuality.SetActive(true);

		// Restarting the tween replays the scale effect each time a marker is shown.
		TweenScale scale = m_beforeQuality.GetComponent<TweenScale>();
		if(scale != null)
		{
			scale.ResetToBeginning();
			scale.PlayForward();
		}

	}

	/// <summary>
	/// 点击返回
	/// </summary>
	public void OnClickReturn()
	{
		// Loads "Scene_0_1" with the same level values used in Awake, then hides the detail UI.
		DataLevelSendInfo pSendInfo = new DataLevelSendInfo();
		pSendInfo.ID = 1001;
		pSendInfo.MainType = 12;
		pSendInfo.SubType = 0;
		pSendInfo.MapPrefab = "Scene_0_1";
		this.SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_INIT_LEVEL,pSendInfo);

		this.SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_UI,"UIPlayerDetailInfo");
	}

	/// <summary>
	/// 点击左切换车
	/// </summary>
	public void OnClickLeft()
	{
		if (null == m_CarPort)
		{
			LogManager.LogError("m_CarPort is null!");
			return;
		}
		if (null == m_CarPort.GetCurrentCar())
		{
			LogManager.LogError("m_CarPort.GetCurrentCar is null！");
			return;
		}
		if (null == m_CarPort.GetCurrentCar().m_CarConfig)
		{
			LogManager.LogError("m_CarPort.m_CarPort.GetCurrentCar().m_CarConfig is null！");
			return;
		}
		// After the port moves, its current position indexes m_info.car_list, so the port's order
		// must match car_list; the same position becomes the shown page.
		if(m_CarPort.GetIsMoveLeft())
		{
			m_CarPort.SetMoveLeft();

			//展示车属性信息
			int pos = m_CarPort.GetCurrentPos();
			ShowCarInfo(m_info.car_list[pos]);
			m_showPageScript.CurrentPage = m_CarPort.GetCurrentPos();

			// Also switches the local user's car port to the shown car's TypeId.
			DataUserManager.Singleton().GetUserCarPort().SwitchCar(m_CarPort.GetCurrentCar().m_CarConfig.TypeId);
		}
	}

	/// <summary>
	/// 点击右切换车
	/// </summary>
	public void OnClickRight()
	{
		if (null == m_CarPort)
		{
			LogManager.LogError("m_CarPort is null!");
			return;
		}
		if (null == m_CarPort.GetCurrentCar())
		{
			LogManager.LogError("m_CarPort.GetCurrentCar is null！");
			return;
		}
		if (null == m_CarPort.GetCurrentCar().m_CarConfig)
		{
			LogManager.LogError("m_CarPort.m_CarPort.GetCurrentCar().m_CarConfig is null！");
			return;
		}
		if(m_CarPort.GetIsMoveRight())
		{
			m_CarPort.SetMoveRight();
			
			//展示车属性信息
			int pos = m_CarPort.GetCurrentPos();
			ShowCarInfo(m_info.car_list[pos]);
			m_showPageScript.CurrentPage = m_CarPort.GetCurrentPos();
			
			DataUserManager.Singleton().GetUserCarPort().SwitchCar(m_CarPort.GetCurrentCar().m_CarConfig.TypeId);
		}
	}

	/// <summary>
	/// 点击关注好友
	/// </summary>
	public void OnClickCare()
	{
		// Ignored until details are loaded; for a friend with Friend_CanDel false, nothing is
		// sent.
		if(m_info == null)
			return;

		//点击这个按钮有2种情况 添加好友 或者 删除好友
		if(m_info != null && FriendsDataManager.Instance.IsFriends(m_char_id))
		{
			//删除好友
			if(DataConfigGame.Friend_CanDel)
			{
				FriendsDataManager.Instance.ReqCancelCarePlayer(this.m_char_id,true);
			}
		}
		else
		{
			//添加好友
			FriendsDataManager.Instance.ReqCarePlayer(this.m_char_id,1,true);
		}

	}

	/// <summary>
	/// 点击荣誉
	/// </summary>
	public void OnClickHonor()
	{
		if(m_info == null)
			return;

		ShowUIInfo showInfo = new ShowUIInfo();
		showInfo.UIName = "UIPlayerHonor";
		// The honor page gets the achievement list as its sender.
		showInfo.pSender = m_info.achievement_list;
		SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI,showInfo);
	}
	
	/// <summary>
	/// 读取头像
	/// </summary>
	private void SetPortraitWithPic ()
	{
		if(m_info == null)
			return;

		// The portrait is loaded by pic_id and may be replaced when the portrait-loaded event
		// fires.
		m_playerIcon.mainTextureUnconvertedMaterial = LoadingPortraitToLocation.Singleton().LoadingPictureByUserIdWithReturn(m_info.pic_id);
	}
	
	private object OnHandleLoadedPortrait(object vArg)
	{
		if(m_info == null)
			return null;

		// A null texture keeps the current portrait.
		Texture2D tex = GetPortraitFile.Singleton().GetWithId(m_info.pic_id);
		LogManager.Log("OnHandleLoadedPortrait:" + tex);
		if(tex != null)
			m_playerIcon.mainTextureUnconvertedMaterial = tex;
		
		return null;
	}

	private object OnHandleListenInitLevelFinish(object pSender)
	{
		// Runs at most once per page: skipped without details or once m_CarPort is set. It is
		// reached from the level-finish event or directly from OnPlayerDetailInfo, whichever comes
		// after the details.
		if(m_info == null || m_CarPort != null)
			return null;

		if (null == m_CarPort)
		{
			m_CarPort = UIFriendCarPort.Singleton();
		}

		m_CarPort.OnInitCarDataList(m_info.car_list,bestIndex);
		m_CarPort.EnableShow();
		// Needs a non-empty car_list; a result of -1 means the car is not in the port, so no move
		// and the car labels stay unchanged.
		int pos = m_CarPort.GetPosByCarID(m_info.car_list[bestIndex].carConfig.TypeId);
		if(pos != -1)
		{
			m_CarPort.SetMovePos(pos);
			ShowCarInfo(m_info.car_list[pos]);
		}
		return null;
	}

	#region 网络返回处理

	//关注别人的返回
	private object OnFriendOPResult(object pSender)
	{
		// Only a result for the player shown here refreshes the button.
		var pReceiveMsg = pSender as zenvodor.protocol.ss2c.RepFriendOPResult;
		if(pReceiveMsg != null)
		{
			if(pReceiveMsg.info.char_idx == m_char_id)
			{
				this.UpdateRelation();
			}
		}

		return null;
	}

	//玩家详细信息
	private object OnPlayerDetailInfo(object pSender)
	{
		PlayerDetailInfo player = pSender as PlayerDetailInfo;
		if(player != null)
		{
            // Recorded before the id check, so the timeout tip can show a mismatched reply.
            ReceivePlayerID = player.char_id;

            if (player.char_id == m_char_id)
			{
				m_info = player;

				GetBestIndex();
				// The scene counts as loaded if a "Scene_Player" GameObject exists.
				bool canOperate = GameObject.Find("Scene_Player") != null;
				if(canOperate)
				{
					OnHandleListenInitLevelFinish(null);
				}
				ShowInfo();
			}
		}
		return null;
	}

    void RefreshPlayerInfo()
    {
        if (m_info == null)
        {
            // The tip appears only when no relogin is running and the connection is in NET_RUN; it
            // names the requested id and, if any reply came, the last received id.
            if (!NetReLoginFlow.Singleton().GetIsRelogin() && NetClient.Instance.NetState == NetClient.ENetState.NET_RUN)
            {
                if (ReceivePlayerID != 0)
                {
                    SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, new UITipShowInfo(Localization.Get("UITIP_HINT"), Localization.Get("对不起长时间接收不到玩家(" + RequestPlayerID + "|" + ReceivePlayerID + ")数据，请检查网络状况！"), new string[] { Localization.Get("确定") }, null, null, null, true));
                }
                else
                    SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, new UITipShowInfo(Localization.Get("UITIP_HINT"), Localization.Get("对不起长时间接收不到玩家(" + RequestPlayerID + ")数据，请检查网络状况！"), new string[] { Localization.Get("确定") }, null, null, null, true));
            }
        }
    }
	#endregion
	#endregion
}
