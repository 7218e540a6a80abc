/*
 * Drives the main screen's car attribute panel. SwitchCar takes the selected car and shows or
 * hides the panel. It fills in the car name and performance score, and highlights one quality
 * badge. The modification button is registered with the parent interface only while the panel is
 * enabled; it opens the upgrade screen for an owned car or, after CanBuyCar checks the balance,
 * asks the shop to buy it. OnHandleBuyCarResult turns a shop result into a car switch or a tip,
 * and GoToShop opens the shop from a tip button.
 */
using System;
using zenvodor.app.shop;
using zenvodor.protocol;
using static zenvodor.protocol.c2ss;
using static zenvodor.protocol.ss2c;
using UnityEngine;

public class UIMainCarAttributesPanel : Controller
{
	public UIProgressBar m_AccelerationBar;

	public UILabel m_AccelerationLabel;

	public UIProgressBar m_SpeedBar;

	public UILabel m_SpeedLabel;

	public UIProgressBar m_No2Bar;

	public UILabel m_No2Label;

	public UIProgressBar m_HpBar;

	public UILabel m_HpLabel;

	public UIProgressBar m_MaxSpeedBar;

	public UILabel m_MaxSpeedLabel;

	public UILabel m_PreformanceScoreLabel;

	public GameObject coinSprite;

	public GameObject diamondSprite;

	public GameObject bgSprite;

	public GameObject cupSprite;

	public UILabel costLabel;

	public UILabel buttonLabel;

	public UILabel carNameLabel;

	public UIButton buyButton;

	public UIButton buyButton_1;

	public GameObject levelSprites;

	public UISpriteAnimation spriteAnimation;

	private float m_PerChange_acceleration;

	private float m_PerChange_MaxSpeed;

	private float m_PerChange_Controllability;

	private float m_PerCHnage_Solidness;

	private int m_PerChange_Score;

	/// <summary>
	/// True until the first SwitchCar after each enable, which sets the score label directly; later
	/// switches animate the label toward the new score instead.
	/// </summary>
	private bool isFirst = true;

	private TweenScale tweenScale;

	private UICarPortCar currentCar;

	/// <summary>
	/// Fetched lazily from DataUserManager by whichever of CarModificationButtonOnClick or
	/// InitAttributePanel runs first, then reused.
	/// </summary>
	private DataUserCarPort carPort;

	private UIMainInterface m_Parent;

	private void Awake()
	{
		// The UIMainInterface must sit on the grandparent transform; if it is absent, m_Parent is
		// null and the next line throws.
		this.m_Parent = base.transform.parent.parent.GetComponent<UIMainInterface>();
		this.m_Parent.InitButtonMessage(base.transform);
		this.spriteAnimation.gameObject.SetActive(false);
	}

	private void OnEnable()
	{
		this.m_Parent.RegistFunctionWithButtonID(ButtonID.UIMainInterface.CarModificationButton, new RegistFunction(this.CarModificationButtonOnClick));
		// Resetting here makes the first car shown after re-enabling jump straight to its score
		// rather than sliding from the old value.
		this.isFirst = true;
	}

	private void OnDisable()
	{
		this.m_Parent.UnRegistFunctionWithButtonID(ButtonID.UIMainInterface.CarModificationButton, new RegistFunction(this.CarModificationButtonOnClick));
	}

	private void Start()
	{
	}

	private void Update()
	{
	}

	private object OnHandleBuyCarResult(object pSend)
	{
		// A sender that is not a ShopHandleResult becomes null here and the err_type read throws.
		ShopHandleResult shopHandleResult = pSend as ShopHandleResult;
		if (shopHandleResult.err_type == ShopError.BoughtSucc)
		{
			this.coinSprite.SetActive(false);
			this.diamondSprite.SetActive(false);
			this.costLabel.gameObject.SetActive(false);
			this.buttonLabel.text = "升级";
			// On success the user's car port switches to the bought car by config TypeId, then the
			// new-car screen opens with that config as its sender.
			DataUserManager.Singleton().GetUserCarPort().SwitchCar(this.currentCar.m_CarConfig.TypeId);
			ShowUIInfo showUIInfo = new ShowUIInfo();
			showUIInfo.UIName = "UIGetNewCarInterface";
			showUIInfo.pSender = this.currentCar.m_CarConfig;
			base.SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, showUIInfo);
			LogManager.Log("车辆购买成功！", new object[0]);
		}
		else if (shopHandleResult.err_type == ShopError.NotEnough)
		{
			base.SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, new UITipShowInfo(Localization.Get("UITIP_HINT", true), Localization.Get("SHOP_17", true), new string[]
			{
				Localization.Get("UITIP_SUBMIT", true)
			}, null, null, null, true, true));
			LogManager.Log("金币或者钻石不足！", new object[0]);
		}
		else
		{
			base.SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, new UITipShowInfo(Localization.Get("UITIP_HINT", true), Localization.Get("SHOP_8", true), new string[]
			{
				Localization.Get("UITIP_SUBMIT", true)
			}, null, null, null, true, true));
			LogManager.Log("参数出错，操作失败！", new object[0]);
		}
		return null;
	}

	private object CarModificationButtonOnClick(object arg)
	{
		if (TaskDataManager.Instance == null)
		{
			LogManager.LogError("TaskDataManager.Instance为空！");
			return null;
		}
		if (this.currentCar.m_CarParmmeter.m_Info == null)
		{
			LogManager.LogError("currentCar.m_CarParmmeter.m_Info为空！");
			return null;
		}
		// Both owned and unowned cars are blocked until the main task DataConfigGame.OpenTask is
		// passed; the tip names that task.
		if (!TaskDataManager.Instance.IsPassMainTask(DataConfigGame.OpenTask))
		{
			string name = DataConfigTask.Singleton().GetConfigInfo(DataConfigGame.OpenTask).Name;
			base.SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, new UITipShowInfo(Localization.Get("UITIP_HINT", true), "完成主线任务【" + name + "】后开启", new string[]
			{
				Localization.Get("UITIP_SUBMIT", true)
			}, null, null, null, true, true));
			return null;
		}
		if (this.currentCar.m_CarParmmeter == null)
		{
			UnityEngine.Debug.LogError("没有获取到当前的车辆信息");
			return null;
		}
		if (this.carPort == null)
		{
			this.carPort = DataUserManager.Singleton().GetUserCarPort();
		}
		// An owned car opens the upgrade screen with its parameter object; otherwise the first
		// cost entry is checked and the shop is asked to buy one unit of the car's mShopID.
		if (this.carPort.GetIsOwnCar(this.currentCar.m_CarParmmeter.mCarID))
		{
			ShowUIInfo showUIInfo = new ShowUIInfo();
			showUIInfo.UIName = "UIUpdateCarInterface";
			showUIInfo.pSender = this.currentCar.m_CarParmmeter;
			base.SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, showUIInfo);
			LogManager.Log("进入车辆升级界面！", new object[0]);
		}
		else
		{
			if (!this.CanBuyCar(0))
			{
				return null;
			}
			LogManager.Log("商品ID：" + this.currentCar.m_CarParmmeter.m_Info.mShopID, new object[0]);
			ShopDataManager.Singleton().reqBuy(this.currentCar.m_CarParmmeter.m_Info.mShopID, 1u);
			LogManager.Log("购买车辆！", new object[0]);
		}
		return null;
	}

	private bool CanBuyCar(int index)
	{
		// Cost type 4 is compared against the user's CoinCount and cost type 3 against
		// DiamondCount, each cast to int. A shortfall shows a tip whose button calls GoToShop with
		// that type as vObj.
		if (this.currentCar.m_CarParmmeter.m_Info.CostType[index] == 4)
		{
			if (this.currentCar.m_CarParmmeter.m_Info.CostValue[index] > (int)DataUserManager.Singleton().GetUserInfo().CoinCount)
			{
				base.SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, new UITipShowInfo(Localization.Get("UITIP_HINT", true), Localization.Get("SHOP_21", true), new string[]
				{
					Localization.Get("COMMON_BUY", true)
				}, null, new UITipShowInfo.TipButtonClickCallBack(this.GoToShop), 4, true, true));
				return false;
			}
		}
		else if (this.currentCar.m_CarParmmeter.m_Info.CostType[index] == 3)
		{
			if (this.currentCar.m_CarParmmeter.m_Info.CostValue[index] > (int)DataUserManager.Singleton().GetUserInfo().DiamondCount)
			{
				base.SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UITIP, new UITipShowInfo(Localization.Get("UITIP_HINT", true), Localization.Get("SHOP_0", true), new string[]
				{
					Localization.Get("COMMON_BUY", true)
				}, null, new UITipShowInfo.TipButtonClickCallBack(this.GoToShop), 3, true, true));
				return false;
			}
		}
		else
		{
			// Any cost type other than 3, 4 or 5 returns false with no tip, so nothing is bought.
			if (this.currentCar.m_CarParmmeter.m_Info.CostType[index] != 5)
			{
				return false;
			}
			// Cost type 5 opens the shop on the Shop_Diamond tab and still returns true, so the
			// caller goes on to send the buy request.
			ShowUIInfo showUIInfo = new ShowUIInfo();
			showUIInfo.UIName = "UIShop";
			showUIInfo.pSender = Convert.ToUInt32(ShopType.Shop_Diamond);
			base.SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, showUIInfo);
		}
		return true;
	}

	public void SwitchCar(UICarPortCar newCar)
	{
		this.currentCar = newCar;
		// A null car hides the whole panel; every later step assumes a car.
		if (this.currentCar == null)
		{
			base.gameObject.SetActive(false);
			return;
		}
		base.gameObject.SetActive(true);
		this.InitAttributePanel();
		if (this.isFirst)
		{
			this.InitCarAttribute();
			this.isFirst = false;
		}
		else
		{
			this.InitCarAttributeBySlide();
		}
		int num = 0;
		// Maps quality to a badge child index, e.g. quality 3 lights child 0, quality 1 lights
		// child 2, and unknown qualities fall back to child 1.
		switch (this.currentCar.m_CarParmmeter.m_Info.Quality)
		{
		case 1:
			num = 2;
			break;
		case 2:
			num = 1;
			break;
		case 3:
			num = 0;
			break;
		case 4:
			num = 3;
			break;
		case 5:
			num = 4;
			break;
		case 6:
			num = 5;
			break;
		default:
			num = 1;
			break;
		}
		// Exactly the child at num is shown and all others hidden; if there are num or fewer
		// children, none is shown.
		for (int i = 0; i < this.levelSprites.transform.childCount; i++)
		{
			GameObject gameObject = this.levelSprites.transform.GetChild(i).gameObject;
			if (i == num)
			{
				gameObject.SetActive(true);
				this.tweenScale = gameObject.GetComponent<TweenScale>();
				// Resetting before PlayForward replays the scale tween on every switch; the chosen
				// child must carry a TweenScale.
				this.tweenScale.ResetToBeginning();
				this.tweenScale.PlayForward();
			}
			else
			{
				gameObject.SetActive(false);
			}
		}
	}

	private void OnEffectPlayFinished()
	{
		// Hides the effect again after it plays, matching the hidden state set in Awake.
		this.spriteAnimation.gameObject.SetActive(false);
	}

	private void InitCarAttribute()
	{
		if (this.currentCar == null || this.currentCar.m_CarParmmeter == null)
		{
			return;
		}
		this.m_PreformanceScoreLabel.text = this.currentCar.m_CarParmmeter.GetScore().ToString();
	}

	private void InitCarAttributeBySlide()
	{
		if (this.currentCar.m_CarParmmeter == null)
		{
			return;
		}
		// Animates the label from its current value to the new score instead of setting it at
		// once.
		this.m_PreformanceScoreLabel.SlideTo((long)this.currentCar.m_CarParmmeter.GetScore(), 10f);
	}

	private void InitAttributePanel()
	{
		if (this.carPort == null)
		{
			this.carPort = DataUserManager.Singleton().GetUserCarPort();
		}
		this.carNameLabel.text = this.currentCar.m_CarParmmeter.m_Info.Name;
		// The button text is reset on every switch, undoing the text set after a purchase.
		this.buttonLabel.text = "改装";
		this.buyButton.transform.gameObject.SetActive(true);
		// The panel expects every shown car to be owned; an unowned one is only logged, not
		// hidden.
		if (!this.carPort.GetIsOwnCar(this.currentCar.m_CarParmmeter.mCarID))
		{
			LogManager.LogError("车辆数据出错：" + this.currentCar.m_CarParmmeter.mCarID + " " + this.carPort.GetIsOwnCar(this.currentCar.m_CarParmmeter.mCarID));
		}
	}

	protected void GoToShop(int index, object vObj)
	{
		// Only the first tip button (index 0) opens the shop; other indexes do nothing.
		if (index == 0)
		{
			LogManager.Log("进入商城！", new object[0]);
			ShowUIInfo showUIInfo = new ShowUIInfo();
			showUIInfo.UIName = "UIShop";
			// vObj must be a boxed int; 3 (from the diamond check) opens the shop with 5, and any
			// other value such as 4 (from the coin check) opens it with 1.
			showUIInfo.pSender = (((int)vObj != 3) ? 1u : 5u);
			base.SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, showUIInfo);
		}
	}
}
