/*
 * Gathers shared constants and runtime switches for the client: string names for UI screens,
 * building and platform identifiers, a quality enum and a few small helpers. The const strings are
 * fixed at compile time. The bool, float and string statics further down are ordinary fields that
 * any code can flip at runtime, and they reset to their initialisers on each launch. Several UI
 * constants hold a value that differs from the field name, so code that matches on the value has
 * to use the string, not the name. The helpers simply forward to Unity's Application and
 * SystemInfo.
 */
using UnityEngine;

public static class GlobalConst
{
	/// <summary>
	/// Because these are const, each value is copied into the calling code when it is compiled, so
	/// changing one means recompiling every assembly that uses it.
	/// </summary>
	public const string UILogin = "UILogin";
    public const string UILoginTencent = "UILoginTencent";
    public const string UILoginPPHelper = "UILoginPPHelper";
    public const string UILogin360 = "UILogin360";
    public const string UILoginBaidu = "UILoginBaidu";
    public const string UILoginVivo = "UILoginVivo";
    public const string UILoginXiaomi = "UILoginXiaomi";
    public const string UILoginOppo = "UILoginOppo";
    public const string UILoginAnzhi = "UILoginAnzhi";
    public const string UILoginLenovo = "UILoginLenovo";
    public const string UILoginCoolpad = "UILoginCoolpad";
    public const string UILoginiOS = "UILoginiOS";
    public const string UILoginHuawei = "UILoginHuawei";
    public const string UILoginUC = "UILoginUC";
    public const string UILoginAmigo = "UILoginAmigo";
    public const string UILoginWDJ = "UILoginWDJ";
    public const string UILoginBelravel = "UILoginBelravel";
    /// <summary>
    /// The value ends in "Temp" with lowercase letters, unlike the field name's TEMP, so a
    /// case-sensitive lookup has to use "UILoginTemp".
    /// </summary>
    public const string UILoginTEMP = "UILoginTemp";
	public const string UILoading = "UILoading";
    public const string UILoadingProgress = "UILoadingProgress";
    /// <summary>
    /// The field name and value differ: UIShowLogo holds "UILogo".
    /// </summary>
    public const string UIShowLogo = "UILogo";
    public const string UILoginAccount = "UILoginAccount";
    public const string UIMainInterface = "UIMainInterface";
    public const string UIShowCarDetailInterface = "UIShowCarDetailInterface";
    public const string UIBuyCarInterface = "UIBuyCarInterface";
    public const string UIBuyCarInterface_NoCar = "UIBuyCarInterface_NoCar";
    public const string UIUpdateCarInterface = "UIUpdateCarInterface";
    public const string UIUnitUpdateGrade = "UIUnitUpdateGrade";
    public const string UICarPaintDetailPane = "UICarPaintDetailPane";
    public const string UIUpdateCarPartInterface = "UIUpdateCarPartInterface";

    public const string UIGetNewCarInterface = "UIGetNewCarInterface";
    public const string UICreateCharacter = "UICreateCharacter";
    public const string UIPPCreateCharacter = "UIPPCreateCharacter";
    public const string UIShowAllPortrait = "UIShowAllPortrait";
    public const string UIShowActivitylInterface = "UIShowActivitylInterface";
    public const string UIRankInFriendsInterface = "UIRankInFriendsInterface";
    /// <summary>
    /// UIRacingSelection holds the longer "UIRacingSelectionInterface".
    /// </summary>
    public const string UIRacingSelection = "UIRacingSelectionInterface";
    public const string UIShowRaceTips = "UIShowRaceTips";
	public const string UIGoldRacingInterface = "UIGoldRacingInterface";
	public const string UIGoldRacingStartInterface = "UIGoldRacingStartInterface";
	
	public const string UICareerChapterInterface = "UICareerChapterInterface";
	public const string UICareerRacingInterface = "UICareerRacingInterface";
	public const string UICareerMapInterface = "UICareerMapInterface";
	public const string UICareerRacingStartInterface = "UICareerRacingStartInterface";

	public const string UIOwnersRacingInterface = "UIOwnersRacingInterface";
	public const string UIOwnersRacingStartInterface = "UIOwnersRacingStartInterface";

	public const string UIClassicRacingSelectionInterface = "UIClassicRacingSelectionInterface";
	public const string UIClassicRacingLevelInterface = "UIClassicRacingLevelInterface";
	public const string UIClassicRacingStartInterface = "UIClassicRacingStartInterface";
    public const string UIClassicGetReward = "UIClassicGetReward";

	public const string UITeamRacingInterface = "UITeamRacingInterface";
	public const string UITeamRacingStartInterface = "UITeamRacingStartInterface";

	public const string UIRewardRacingStartInterface = "UIRewardRacingStartInterface";

	public const string UIRelayRaceSelectionCar = "UIRelayRaceSelectionCar";
    public const string UIRelayRaceInterface = "UIRelayRaceInterface";
    public const string UIRelayRacingStartInterface = "UIRelayRacingStartInterface";

	public const string UIOnlineRaceModelSelection = "UIOnlineRaceModelSelection";
	public const string UIOnlineRaceCarSelection = "UIOnlineRaceCarSelection";
	public const string UIOnlineRaceGradeSelection = "UIOnlineRaceGradeSelection";
	public const string UIOnlineRaceStartInterface = "UIOnlineRaceStartInterface";


	public const string UIDailyRewardRacingInterface = "UIDailyRewardRacingInterface";
	public const string UIDailyRewardCarSelection = "UIDailyRewardCarSelection";
	public const string UIDailyRewardLevelInterface = "UIDailyRewardLevelInterface";
	public const string UIDailyRwardRacingStartInterface = "UIDailyRwardRacingStartInterface";
    public const string UIDistanceChallengeInterface = "UIDistanceChallengeInterface";
    public const string UIDriftChallengeInterface = "UIDriftChallengeInterface";
	public const string UIRewardRuleInterface = "UIRewardRuleInterface";
	public const string UICrazyMenRankInterface = "UICrazyMenRankInterface";

	public const string UIGameStoryInterface = "UIGameStoryInterface";
	public const string UILoadingSingleFileProgress = "UILoadingSingleFileProgress";
	public const string UIGameSetting = "UIGameSetting";
	public const string UIShop = "UIShop";
    public const string UIShopBuyMater = "UIShopBuyMater";
	public const string UIGameSettingMainUI = "UIGameSettingMainUI";
	
	public const string UILoginReward = "UILoginReward";
    public const string UILoginRewardVip = "UILoginRewardVip";
    public const string UIPack = "UIPack";
	public const string UIItemInfoBox = "UIItemInfoBox";
    /// <summary>
    /// The field is spelled UIItemCompseBox but holds "UIItemComposeBox", so searching by either
    /// spelling finds only some of the uses.
    /// </summary>
    public const string UIItemCompseBox = "UIItemComposeBox";

	public const string UILottery = "UILottery";
    public const string UILotteryReward = "UILotteryReward";
	public const string UILotteryAward = "UILotteryAward";
	public const string UIGetReward = "UIGetReward";

	public const string UIGirl = "UIGirl";
	public const string UIGirlInfoPanel = "UIGirlInfoPanel";
    public const string UIGirlSendRose = "UIGirlSendRose";
	public const string UINewGirlOpen = "UINewGirlOpen";

	/// 玩家信息界面
	public const string UIProfile = "UIProfile";

	/// <summary>
	/// UIFleet holds "UIFleet2", while the UIFleet2 fields below hold names without the 2, such as
	/// "UIFleetUpgrade".
	/// </summary>
	public const string UIFleet = "UIFleet2";				/// 车队界面主界面
	public const string UIFleetCreateWorld = "UIFleetCreateWorld";	/// 车队界面 创建车队
	public const string UIFleetCreateFriends = "UIFleetCreateFriends"; /// 车队界面 创建私密车队
	public const string UIFleetAward = "UIFleetAward";					/// 车队界面 奖励界面
	public const string UIFleet2Upgrade = "UIFleetUpgrade";				/// 车队界面 升级界面
	public const string UIFleet2UpgradeTip = "UIFleetUpgradeTip";		/// 车队界面 升级提示界面
	public const string UIFleet2Maintain = "UIFleetMaintain";			/// 车队界面 维护界面
	public const string UIFleet2Donate = "UIFleetDonate";
	public const string UIFleet2GroupEmail = "UIFleetGroupEmail";
	public const string UIFleet2Placard = "UIFleetPlacard";

	public const string UIPlayerDetailInfo = "UIPlayerDetailInfo";  /// 玩家详细信息
	public const string UIPlayerHonor = "UIPlayerHonor";			/// 功勋殿堂

	public const string UITask = "UITask";
	public const string UIActivity = "UIActivity";
	public const string UIWebview = "UIWebview";

	public const string UISetting = "UISetting";
    public const string UIRewardCar = "UIRewardCar";
    public const string UIGetAchievement = "UIGetAchievement";

    public const string UIHonor = "UIHonor";
    public const string UIMessageCenter = "UIMessageCenter";
    public const string UiMessageDetail = "UiMessageDetail";
    public const string UiMessageNoticeDetail = "UiMessageNoticeDetail";

    public const string UIPartEnhance = "UIPartEnhance";
    public const string UIPartUpStar = "UIPartUpStar";
    public const string UIPartUpGrade = "UIPartUpGrade";
    public const string UIPartMaterTip = "UIPartMaterTip";

	public const string UIResultGold = "UIResultGold";
	public const string UILoadingDownloadScene = "UILoadingDownloadScene";
	public const string UIResultPVP = "UIResultPVP";
	public const string UIResultCareer = "UIResultCareer";
	public const string UIResultCarHost = "UIResultCarHost";
	public const string UIResultClassic = "UIResultClassic";
	public const string UIResultCarTeam = "UIResultCarTeam";
	public const string UIResultRelay = "UIResultRelay";
    public const string UIResultBounty = "UIResultBounty";

    public const string UIResultPVPNew = "UIResultPVPNew";
	public const string UIResultCareerNew = "UIResultCareerNew";                 	// 生涯竞赛 结算
	public const string UIResultCareerReward = "UIResultCareerReward";
	public const string UIResultCarHostNew = "UIResultCarHostNew";
	public const string UIResultClassicNew = "UIResultClassicNew";
	public const string UIResultCarTeamNew = "UIResultCarTeamNew";
	public const string UIResultGrandPrix = "UIResultGrandPrix";
	/// <summary>
	/// UIResultMadMan holds "UIResultMad".
	/// </summary>
	public const string UIResultMadMan = "UIResultMad";
    public const string UIResultDriftChallenge = "UIResultDriftChallenge";
    public const string UIResultDistanceChallenge = "UIResultDistanceChallenge";
    public const string UIResultRelayNew = "UIResultRelayNew";
    public const string UIResultBountyNew = "UIResultBountyNew";
	public const string UIResultCount = "UIResultCount";
    public const string UILackStarTip = "UILackStarTip";

	/// <summary>
	/// The value carries a _B suffix that the field name lacks.
	/// </summary>
	public const string UIResultRankAnimation = "UIResultRankAnimation_B";

    public const string UIChat = "UIChat";

	public const string UISignSetting = "UISignSetting";

	/// <summary>
	/// Building identifiers use mixed case with an underscore, unlike the UI names above.
	/// </summary>
	public const string BUILDING_RESOURCES = "Building_Resources";
	public const string BUILDING_TECHNOLOGY = "Building_Technology";
	public const string BUILDING_SOLDIERS = "Building_Soldiers";
	public const string BUILDING_ATTACK = "Building_Attack";

	/// <summary>
	/// The platform strings are lowercase, so comparisons against them are case-sensitive unless
	/// the caller normalises the input.
	/// </summary>
	public const string PLATFORM_ANDROID = "android";
	public const string PLATFORM_IOS = "ios";

	/// <summary>
	/// These debug switches are plain static fields, not const, and all start false. Setting one
	/// affects every reader for the rest of the run.
	/// </summary>
	public static bool IsDebugReceive = false;
	public static bool IsDebugSend = false;  
	public static bool IsDebugTranslate = false;

	public static bool IsAutoDriveInPVP = false;
	public static bool IsDebugPVP = false;
	public static bool IsDebugResult = false;

	public static bool IsRelease = false;	

	public static bool IsSocketEncode = false;

	public static bool IsConnect = false;
	/// <summary>
	/// Separate from GlobalValueManager.S_ClientVersion, which starts at "2.0"; neither class
	/// updates the other.
	/// </summary>
	public static string PackVersion = "1.0";		 
	public static bool IsLog = false;	

	/// <summary>
	/// SLIDE_SPEED and E are mutable floats rather than const, so code can change them at runtime.
	/// </summary>
	public static float SLIDE_SPEED = 2;
    public static float E = 0.1f;
	/// <summary>
	/// Starts true on each launch and, as a static, keeps whatever it was last set to for the rest
	/// of the run.
	/// </summary>
	public static bool isFirstEnter = true;

	/// <summary>
	/// low, mid and high are 0, 1 and 2, and LOW, MIDDLE and HIGH are aliases with the same values,
	/// so EQuality.HIGH == EQuality.high is true. GlobalValueManager stores the chosen level as
	/// this int and defaults to high (2). Because two names share each value, ToString may return
	/// either name, so compare values rather than names.
	/// </summary>
	public enum EQuality
	{
		low = 0,
		mid,
		high,
		LOW = low,
		MIDDLE = mid,
		HIGH = high,
	}
	
	/// <summary>
	/// 0 and 1 select adding or subtracting; no other ints are given a meaning here.
	/// </summary>
	public const int RESOURCES_OPERATE_ADD = 0;
	public const int RESOURCES_OPERATE_DEC = 1;
	
	public const int MAX_POPULATION	  = 500;

	/// <summary>
	/// The value is "Actor", not a string based on the field name.
	/// </summary>
	public const string ENEMY_LAYER = "Actor";

	public const string UIBUTTONEVENT_FUNCTIONNAME = "ClickButton";

    public const string GameStoryPrefs = "GameStory";
    public const string SelectedCarIDsPrefs = "CarIDs";

    //是否显示更多图标，过年过节的时候为~true
    public static bool isShowMoreIcon = false;


	/// <summary>
	/// These start-up flags begin as true, true and false on every launch, because they are static
	/// fields and are not saved.
	/// </summary>
	public static bool IsFirstLogin = true;	 
    public static bool IsTrirdPlatform = true;
    public static bool isNewHand = false;

    /// <summary>
    /// These three helpers return Unity's Application paths unchanged: dataPath for the game data,
    /// persistentDataPath for storage that survives between runs, and streamingAssetsPath for files
    /// shipped in the StreamingAssets folder.
    /// </summary>
    public static string GetDataPath()
    {
        return Application.dataPath;
    }
    public static string GetPersistentPath()
    {
        return Application.persistentDataPath;
    }
    public static string GetStreamAssetPath()
    {
        return Application.streamingAssetsPath;
    }
    /// <summary>
    /// Returns SystemInfo.deviceUniqueIdentifier, whose format and stability depend on the platform
    /// Unity runs on.
    /// </summary>
    public static string UDID()
    {               
        return SystemInfo.deviceUniqueIdentifier;
    }
		
    /// <summary>
    /// A read-only property with no setter that returns the same fixed string on every call.
    /// </summary>
    public static string gameName
    {
        get { return "belravel_car"; }
    }
}
