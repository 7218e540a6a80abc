/*
 * Holds the lottery screen's state: draw configs for the free, normal and three paid styles, the
 * cost, discount and count widgets for each button, the slot items, and the state of a draw
 * animation in progress.
 */
using UnityEngine;
using System.Collections.Generic;
using static zenvodor.protocol.ss2c;
using zenvodor.app.treasure;



public class UILotteryMain : UIBase 
{
	/// <summary>
	/// Style ids run from 1 to 5, and the style field starts at 1, the free style.
	/// </summary>
	public const uint STYLE_FREE = 1;
	public const uint STYLE_1 = 2;
	public const uint STYLE_2 = 3;
	public const uint STYLE_3 = 4;
	public const uint STYLE_NORMAL = 5;

	private LotteryConfigInfoStyle  styleFreeConfig;
	private LotteryConfigInfoStyle	style1Config;
	private LotteryConfigInfoStyle  style2Config;
	private LotteryConfigInfoStyle  style3Config;
	private LotteryConfigInfoStyle  styleNormalConfig;

	public UIButton m_normalBtn;
	public UITexture m_normal_costType;
	public UILabel m_normal_cost;
	public UILabel m_normal_time;
	public UILabel m_normalBtnName;

	public UIButton m_lotterySty1;
	public UIButton m_lotterySty2;
	public UIButton m_lotterySty3;

	public UITexture m_style1_costType;
	public UITexture m_style2_costType;
	public UITexture m_style3_costType;
	public UILabel m_style1_cost;
	public UILabel m_style2_cost;
	public UILabel m_style3_cost;

	public UISprite m_style2_discount;
	public UISprite m_style3_discount;

	public UILabel m_style1_count;
	public UILabel m_style2_count;
	public UILabel m_style3_count;

	private UILotteryItem cur_item = null;
	private int cur_index = 0;

	/// <summary>
	/// Flags and counters for a running draw: whether playback is active, whether a result has
	/// arrived with its id, and a play counter.
	/// </summary>
	private bool isPlaying = false;
	private bool isResult = false;
	private uint resultID = 0;
	private int play_count = 0;

	public List<UILotteryItem> itemList = new List<UILotteryItem>();
	public List<UILotteryItem> tmpItemList = new List<UILotteryItem>();
	public Dictionary<uint,UILotteryItem> itemDic=new Dictionary<uint, UILotteryItem>();

	private List<LottertInfo2C> tmpList = new List<LottertInfo2C>();

	private float play_speed = 0.05f;

	private	uint style = 1;

	public bool m_TestOnly = false;
}
