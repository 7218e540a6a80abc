/// <summary>
/// Defines string IDs for UI buttons, one class per screen or panel, each value usually built as
/// panel prefix, underscore and button name, as in UIShop_BuyButton. The ButtonID class at the end
/// holds one static instance of every class here, so callers read an ID through it, e.g.
/// ButtonID.UIMainInterface.StartGameButton. The IDs are instance fields rather than constants, so
/// they exist only once ButtonID's static initializers build those instances, before its first
/// static field is read. Several values depart from the prefix pattern or from their field name, so
/// trace a button by its string value.
/// </summary>
public class UILoginButtonID
{
	public string Login  = "UILogin_Login" ;
}

public class UICreateCharacterButtonID
{
	public string Create  = "UICreateCharacter_Create" ;
}

public class UIMainInterfaceButtonID
{
	public string SettingButton =  "UIMainInterface_SettingButton";
	public string PrevoiusCarButton =  "UIMainInterface_PrevoiusCarButton";
	public string NextCarButton =  "UIMainInterface_NextCarButton";
	public string StartGameButton =  "UIMainInterface_StartGameButton";
	public string OpenCupsInterButton =  "UIMainInterface_OpenCupsInterButton";
	/// <summary>
	/// The value ends in OpenAchievementButton even though the field name drops the Button suffix.
	/// </summary>
	public string OpenAchievement =  "UIMainInterface_OpenAchievementButton";
	public string OpenShopButton =  "UIMainInterface_OpenShopButton";
	public string OpenPackButton =  "UIMainInterface_OpenPackButton";
    /// <summary>
    /// The value leaves out the Open of the field name and reads UIMainInterface_TreasureButton.
    /// </summary>
    public string OpenTreasureButton = "UIMainInterface_TreasureButton";
    public string ShowCarDetailButton = "UIMainInterface_ShowCarDetailButton";
	public string ShowGirlButton =  "UIMainInterface_ShowGirlButton";
	public string BuyCarButton =  "UIMainInterface_BuyCarButton";
    public string OpenMessageButton = "UIMainInterface_OpenMessageButton";
	public string OpenMailButton =  "UIMainInterface_OpenMailButton";
	public string DailyRewardRaceButton =  "UIMainInterface_DailyRewardRaceButton";
    
    public string ShowButton = "UIMainInterface_ShowButton";
    
    /// <summary>
    /// missionButton and activityButton start in lower case; activityButton is a different member
    /// from ActivityButton further down, and their values differ too
    /// (UIMainInterface_ActivityButton versus UIMainInterface_OpenActivityButton).
    /// </summary>
    public string missionButton = "UIMainInterface_MissionButton";
    public string activityButton = "UIMainInterface_ActivityButton";
    public string RankButton = "UIMainInterface_RankButton";
    
    public string InviteButton = "UIMainInterface_InviteButton";
	public string ShowFleetButton =  "UIMainInterface_ShowFleetButton";
	public string honorBuyCarButton =  "UIMainInterface_HonorBuyCarButton";
	public string CarModificationButton = "UIMainInterface_CarModificationButton";
	/// <summary>
	/// A separate ID from BuyCarButton; the two values differ only by the _2 suffix.
	/// </summary>
	public string BuyCarButton_2 =  "UIMainInterface_BuyCarButton_2";
	public string ChatButton = "UIMainInterface_ChatButton";
	/// <summary>
	/// Differs from activityButton above only by the case of its name, and its value carries an
	/// extra Open.
	/// </summary>
	public string ActivityButton = "UIMainInterface_OpenActivityButton";
	public string RewardCarButton = "UIMainInterface_RewardCarButton";
    
    public string CrazyMenRaceButton = "UIMainInterface_CrazyMenRaceButton";
}

public class UITitlePanelButtonID
{
    /// <summary>
    /// These values use the shorter UITitle prefix rather than UITitlePanel.
    /// </summary>
    public string OpenBuyPhysicalButton = "UITitle_BuyPhysicalButton";
    public string OpenBuyGoldButton = "UITitle_BuyGoldButton";
    public string OpenBuyDiamondButton = "UITitle_BuyDiamondButton";
}



/// <summary>
/// Has no members, yet ButtonID still creates an instance of it as ButtonID.UIRacingSelection.
/// </summary>
public class UIRacingSelectionInterfaceButtonID
{
}

public class UIUpdateCarButtonID
{
	/// <summary>
	/// The value ends in OpenButton, not OpenAccessoriesButton.
	/// </summary>
	public string OpenAccessoriesButton= "UIUpdateCar_OpenButton" ;
	
	public string TabMainUnitButton= "UIUpdateCar_MainUnitBtn" ;
	
	public string TabSubUnitButton= "UIUpdateCar_SubUnitBtn" ;
	
	public string UnitBtn= "UIUpdateCar_UnitBtn" ;
	
	/// <summary>
	/// This value carries the UIUnitUpdateGrade prefix instead of UIUpdateCar, although it lives in
	/// this class.
	/// </summary>
	public string CloseUnitBtn = "UIUnitUpdateGrade_CloseBnt";
}


public class UIUpdateCarPartButtonID
{
    public string PackButton = "UIUpdateCarPart_PackButton";
}
public class UIShowCarDetailButtonID
{
    public string BuyColorButton = "UIShowCarDetail_BuyColorButton";
}

/// <summary>
/// The four racing preparation classes each hold one StartButton, and only the prefix differs
/// (Classic, Gold, Career, Owner), so one field name maps to four distinct IDs.
/// </summary>
public class UIClassicRacingPreparationInterID
{
	public string StartButton =  "UIClassicRacingPreparation_StartButton";
}

public class UIGoldRacingPreparationInterID
{
	public string StartButton =  "UIGoldRacingPreparation_StartButton";
}

public class UICareerRacingPreparationInterID
{
	public string StartButton =  "UICareerRacingPreparation_StartButton";
}

public class UIOwnerRacingPreparationInterID
{
	public string StartButton =  "UIOwnerRacingPreparation_StartButton";
}

public class UIAccessoriesInterButtonID
{
	/// <summary>
	/// Button_1 to Button_5 end their values in Button1 to Button5, the same numbers without the
	/// underscore.
	/// </summary>
	public string Button_1 = "UIAccessoriesInterface_Button1";
	public string Button_2 = "UIAccessoriesInterface_Button2";
	public string Button_3 = "UIAccessoriesInterface_Button3";
	public string Button_4 = "UIAccessoriesInterface_Button4";
	public string Button_5 = "UIAccessoriesInterface_Button5";
	
	public string OpenBackPackButton = "UIAccessoriesInterface_BackPack";
}


public class UIShopButtonID
{
    /// <summary>
    /// ReturnBtn also appears in UIPartButtonID with a different value, UIPart_ReturnButton, so the
    /// class chosen decides which ID is read.
    /// </summary>
    public string ReturnBtn = "UIShop_ReturnButton";
    public string BuyBtn = "UIShop_BuyButton";
    public string AddBtn = "UIShop_AddBtn";
    public string ReduceBtn = "UIShop_ReduceBtn";
    public string BuyMaterBtn = "UIShop_BuyMaterBtn";
    public string BuyMaterCloseBtn = "UIShop_BuyMaterCloseBtn";

}

public class UIPartButtonID
{
    public string ReturnBtn = "UIPart_ReturnButton";
    /// <summary>
    /// EnhancenBtn, UnpackBtn and CloseBtn use the UIPartEnhance prefix and MaterTipCloseBtn uses
    /// UIPartMaterTip, so this class covers IDs under three prefixes.
    /// </summary>
    public string EnhancenBtn = "UIPartEnhance_EnhanceBtn";
    public string UnpackBtn = "UIPartEnhance_UnpackBtn";
    public string CloseBtn = "UIPartEnhance_CloseBtn";

    /// <summary>
    /// From here the values put Btn first, e.g. UIPart_BtnUpGrade for UpLvBtn, the reverse of the
    /// field names' Btn suffix.
    /// </summary>
    public string UpLvBtn = "UIPart_BtnUpGrade";
    public string YellowBtn = "UIPart_BtnYellow";
    public string PupleBtn = "UIPart_BtnPuple";
    public string BlueBtn = "UIPart_BtnBlue";
    public string GreenBtn = "UIPart_BtnGreen";
    public string AllBtn = "UIPart_BtnAll";
    public string AllSelectBtn = "UIPart_BtnAllSelect";
    public string MaterTipCloseBtn = "UIPartMaterTip_CloseBtn";
}

public class UIPackButtonID
{
	public string OpenButton = "UIPack_OpenButton" ;
	public string EquipButton = "UIPack_EquipButton";
}

public class UILotteryButtonID
{
	public string KeyGetButton = "UILottery_KeyGetButton" ;
	public string DiamondGetButton = "UILottery_DiamondGetButton" ;
    /// <summary>
    /// The field name reads TopdGetButton but the value is UILottery_TopGetButton.
    /// </summary>
    public string TopdGetButton = "UILottery_TopGetButton" ;
}

public class UIGetRewardButtonID
{
	public string IKnowButton = "UIGetReward_IKnowButton" ;
}


public class UIGameSetButtonID
{
	public string ReturnButton = "UIGameSet_ReturnButton" ;
	public string ReturnMainButton = "UIGameSet_ReturnMainButton" ;
	/// <summary>
	/// Unlike the two values above, these two have no UIGameSet_ prefix at all.
	/// </summary>
	public string DefaultSetButton = "DefaultSetButton";
	public string GuideButton = "GuideButton";
}


public class UILoginRewardButtonID
{
	public string RewardButton = "UILoginReward_RewardButton" ;

    public string VipRewardButton = "UILoginReward_VipRewardButton";
}

public class UIMessageCenterButtonID
{
	public string ReturnButton = "UIMessageCenter_ReturnButton" ;
	public string NoticeButton = "UIMessageCenter_NoticeButton" ;
	public string EmailButton = "UIMessageCenter_EmailButton" ;
	public string FriendButton = "UIMessageCenter_FriendButton" ;
	public string RecvButton = "UIMessageCenter_RecvButton" ;
}

/// <summary>
/// Its field names do not always follow the class names, e.g. UIShopBtnID, UIPartBtnID and
/// UIShowCarButtonID, so check here for the path to use.
/// </summary>
public class ButtonID
{
	public static UILoginButtonID UILogin = new UILoginButtonID();
	public static UIMainInterfaceButtonID UIMainInterface = new UIMainInterfaceButtonID();
	public static  UITitlePanelButtonID UITitlePanel = new  UITitlePanelButtonID();
	public static UICreateCharacterButtonID UICreateCharacter = new UICreateCharacterButtonID();
	public static UIRacingSelectionInterfaceButtonID UIRacingSelection = new UIRacingSelectionInterfaceButtonID();
	public static UIGoldRacingPreparationInterID UIGoldRacingPreparation = new UIGoldRacingPreparationInterID();
	public static UIClassicRacingPreparationInterID UIClassicRacingPreparation = new UIClassicRacingPreparationInterID();
	public static UICareerRacingPreparationInterID UICareerRacingPreparation = new UICareerRacingPreparationInterID();
	public static UIOwnerRacingPreparationInterID UIOwnerRacingPreparation = new UIOwnerRacingPreparationInterID();
	public static UIPackButtonID UIPack = new UIPackButtonID();
	
	public static UILotteryButtonID UILottery = new UILotteryButtonID();
	public static UIGetRewardButtonID UIGetReward = new UIGetRewardButtonID();
	
	public static UIGameSetButtonID UIGameSet = new UIGameSetButtonID() ;
	
	public static UILoginRewardButtonID UILoginReward = new UILoginRewardButtonID();
	
	public static UIMessageCenterButtonID UIMessageCenter = new UIMessageCenterButtonID();
	
	public static UIUpdateCarButtonID UIUpdateCar = new UIUpdateCarButtonID() ;
    /// <summary>
    /// Callers therefore write ButtonID.UIShopBtnID.BuyBtn, not ButtonID.UIShop.
    /// </summary>
    public static UIShopButtonID UIShopBtnID = new UIShopButtonID();

    public static UIAccessoriesInterButtonID UIAccessories = new UIAccessoriesInterButtonID();
	
	public static UIPartButtonID UIPartBtnID = new UIPartButtonID();
    public static UIUpdateCarPartButtonID UIUpdateCarPartBtnID = new UIUpdateCarPartButtonID();
    public static UIShowCarDetailButtonID UIShowCarButtonID = new UIShowCarDetailButtonID();
}
