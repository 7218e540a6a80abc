/*
 * Holds game-wide tuning values in static fields and fills them from an XML configuration document
 * passed to OnReadNode. Most settings come from one XPath under DataSet each. When a node is
 * absent the field keeps its initializer; when it is present its text is parsed, mostly as an
 * unsigned integer. Compound values are packed as delimited text, with ',' between entries, '_'
 * between fields and, for rewards, '|' between items, and ConvertToBuyTimeInfo and
 * ConvertTobuyTimeReward fill the per-mode buy-time lists this way. Callers read the static fields
 * directly, reach the single component through Singleton, and use getRaceRewardList to turn stored
 * reward strings into typed reward lists.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using CodeStage.AntiCheat.ObscuredTypes;
using zenvodor.app.item;
public class DataConfigGame : DataConfigBase
{
    #region 竞速确定首通
    /// <summary>
    /// OnReadNode never assigns this, so it keeps its initializer of 10 within this class.
    /// </summary>
    public static uint LotteryCopperLimit = 10;
    #endregion

    #region 卡片合成相关
    /// <summary>
    /// OnReadNode never assigns this either, so it keeps its initializer of 16.
    /// </summary>
    public static uint activationCodeLimit = 16;

    #endregion
    #region 车队相关
    /// <summary>
    /// Filled from CarTeam/Worth as comma-separated unsigned values. It stays null when that node
    /// is absent, so readers must check for null.
    /// </summary>
    public static uint[] CarTeam_Worth = null; 
    /// <summary>
    /// Cost settings come in type and amount pairs: CreatCost and JoinCost are written as
    /// "type_amount", KickCost as "type,amount".
    /// </summary>
    public static uint CarTeam_CreatCostType = 0;
    public static uint CarTeam_CreatCost=0;
    public static uint CarTeam_JoinCostType=0;
    public static uint CarTeam_JoinCost = 0;
    /// <summary>
    /// Read from the CarTeam/Contribution node.
    /// </summary>
    public static uint CarTeam_ticketID = 0;
    public static uint CarTeam_TeamNameLength = 0;
    public static uint CarTeam_KickMemberCostType = 0;
    public static uint CarTeam_KickMemberCost = 0;

    /// <summary>
    /// Seconds into the current day, read from TeamRace/RaceSecond and TeamRace/RewardSecond.
    /// IsTeamRaceRewardTime compares against both.
    /// </summary>
    public static uint CarTeam_gameStartTime = 0;
    public static uint CarTeam_gameRewardTime = 0;
    /// <summary>
    /// Text read from TeamRace/RaceTime and TeamRace/RewardTime and stored as given, without
    /// parsing.
    /// </summary>
    public static string CarTeam_gameStartTimeTxt;
    public static string CarTeam_gameRewardTimeTxt;

      /// <summary>
      /// Read from RankList/TeamRefreshTime.
      /// </summary>
      public static uint CarTeam_RankReqSpaceTime = 0;
     /// <summary>
     /// Both bounds come from one MaintainTime node written as "min,max", and they are set only
     /// when it splits into exactly two values.
     /// </summary>
     public static uint CarTeam_MinMaintainTime = 0;
     public static uint CarTeam_MaxMaintainTime = 0;
     /// <summary>
     /// Keeps 30 unless a TeamRace/Power node is present.
     /// </summary>
     public static uint m_CarTeamPower = 30;
     public static uint CarTeam_ProtectTime = 0;
     public static uint CarTeam_KickedCD = 0;
     /// <summary>
     /// Read from the CarTeam/OutLimitTime node.
     /// </summary>
     public static uint CarTeam_EscapeCD = 0;

     public static uint IndianaDiamond = 0;
     public static uint FreeLimit = 0;

     public static uint LotteryHonorRatio = 0;
    public static uint EnergyRecovery = 0;
    public static uint EnergyRecoveryTime = 0;
    public static uint EnergyBuying = 0;
    /// <summary>
    /// Set together from SubUnit/ExpGold, which is written as "type_amount".
    /// </summary>
    public static uint PartUpCostType = 0;
    public static uint PartUpCostNum = 0;
    /// <summary>
    /// One string array per comma entry of Instance/ReturnMain, with each entry split on '_' and
    /// left as text.
    /// </summary>
    public static List<string[]> m_ReturnMainList;

    /// <summary>
    /// Price and added-time lists for each race mode are filled in pairs by ConvertToBuyTimeInfo,
    /// so the price at index i belongs to the added time at index i. Added times are held as
    /// ObscuredInt from the anti-cheat library.
    /// </summary>
    public static List<uint> Classical_Distance_Time_Price = new List<uint>();
    public static List<ObscuredInt> Classical_Distance_Time_Add = new List<ObscuredInt>();
    public static List<uint> Classical_Drift_Time_Price = new List<uint>();
    public static List<ObscuredInt> Classical_Drift_Time_Add = new List<ObscuredInt>();
    public static List<uint> Classical_No2_Time_Price = new List<uint>();
    public static List<ObscuredInt> Classical_No2_Time_Add = new List<ObscuredInt>();
    public static List<uint> Challenge_No2_Time_Price = new List<uint>();
    public static List<ObscuredInt> Challenge_No2_Time_Add = new List<ObscuredInt>();
    public static List<uint> Challenge_Drift_Time_Price = new List<uint>();
    public static List<ObscuredInt> Challenge_Drift_Time_Add = new List<ObscuredInt>();

    public static List<uint> MadMan_Distance_Time_Price = new List<uint>();
    public static List<ObscuredInt> MadMan_Distance_Time_Add = new List<ObscuredInt>();
    public static List<uint> MadMan_Drift_Time_Price = new List<uint>();
    public static List<ObscuredInt> MadMan_Drift_Time_Add = new List<ObscuredInt>();
    public static List<uint> MadMan_No2_Time_Price = new List<uint>();
    public static List<ObscuredInt> MadMan_No2_Time_Add = new List<ObscuredInt>();


    /// <summary>
    /// Each list holds one StructBuyTimeReward per comma entry of its buy-reward node, in entry
    /// order, filled by ConvertTobuyTimeReward.
    /// </summary>
    public static List<StructBuyTimeReward> BuyTimeNo2RewardList = new List<StructBuyTimeReward>();
    public static List<StructBuyTimeReward> BuyTimeDriftRewardList = new List<StructBuyTimeReward>();
    public static List<StructBuyTimeReward> BuyTimeDistanceRewardList = new List<StructBuyTimeReward>();
    /// <summary>
    /// Filled from the DataSet/Challenge/ChallengeN2ORaceBuyReward node.
    /// </summary>
    public static List<StructBuyTimeReward> ChallengeBuyTimeDistanceRewardList = new List<StructBuyTimeReward>();
    public static List<StructBuyTimeReward> ChallengeBuyTimeDriftRewardList = new List<StructBuyTimeReward>();

    public static List<StructBuyTimeReward> MadManBuyTimeDistanceRewardList = new List<StructBuyTimeReward>();
    public static List<StructBuyTimeReward> MadManBuyTimeNo2RewardList = new List<StructBuyTimeReward>();
    public static List<StructBuyTimeReward> MadManBuyTimeDriftRewardList = new List<StructBuyTimeReward>();
    //好友相关
    public static uint Friend_Limit = 0;
    /// <summary>
    /// The Friend/Delete node holds up to three comma-separated integers: a flag, a cost type and a
    /// cost. This field is true when the flag is non-zero.
    /// </summary>
    public static bool Friend_CanDel = false;
    public static int Friend_CostType = 0;
    public static int Friend_CancelCost = 0;
    /// <summary>
    /// From Friend/Given, read in the order count, type, reset time. Trailing values that are
    /// missing leave the earlier field values in place.
    /// </summary>
    public static uint Friend_BeGivenCount = 0;
    public static uint Friend_GivenType = 0;
    public static uint Friend_PresentResetTime = 0;

    #region 技能解锁等级
    /// <summary>
    /// Maps the first field of each '_' pair in CarGiven/Instance to the second; a repeated key
    /// keeps the later value.
    /// </summary>
    public static Dictionary<uint, uint> unlockStar_Cars = new Dictionary<uint, uint>();
    #endregion
    #endregion

    #region Pvp相关
    /// <summary>
    /// Read from Campaign/ActiveIns.
    /// </summary>
    public static uint activity_pass_checkpoint = 0;
    public static uint activity_limit_buying_time = 0;
    public static string client_ip;

    /// <summary>
    /// OnReadNode fills this list in the order SixFirst, SixSecond, SixThird. A missing node shifts
    /// the later ones down, so index 0 is the first of them that is present.
    /// </summary>
    private static List<uint> m_PVPSixIntegralList = new List<uint>();
    /// <summary>
    /// Returns the first entry. With an empty list the indexer throws, and the catch returns 3
    /// instead.
    /// </summary>
    public static uint PVPSixIntegralMax()
    {
        try
        {
            return m_PVPSixIntegralList[0];
        }
        catch (System.Exception)
        {
            return 3;
        }
    }
    /// <summary>
    /// An index at or past the end returns 0 instead of throwing.
    /// </summary>
    public static uint PVPSixIntegralByIndex(int vIndex)
    {
        if (vIndex < m_PVPSixIntegralList.Count)
        {
            return m_PVPSixIntegralList[vIndex];
        }
        return 0;
    }
    /// <summary>
    /// OnReadNode reads only TwoFirst into this list, so it holds at most one entry per load.
    /// </summary>
    private static List<uint> m_PVPTwoIntegralList = new List<uint>();
    /// <summary>
    /// Same fallback as PVPSixIntegralMax: with an empty list it returns 3.
    /// </summary>
    public static uint PVPTwoIntegralMax()
    {
        try
        {
            return m_PVPTwoIntegralList[0];
        }
        catch (System.Exception)
        {
            return 3;
        }
    }
    /// <summary>
    /// Returns 0 for an index at or past the end of the list.
    /// </summary>
    public static uint PVPTwoIntegralByIndex(int vIndex)
    {
        if (vIndex < m_PVPTwoIntegralList.Count)
        {
            return m_PVPTwoIntegralList[vIndex];
        }
        return 0;
    }
    #endregion

    #region 前2通关竞速数
    public static uint FrontStarOpen = 0;
    #endregion

    #region 游戏各界面刷新时间
    /// <summary>
    /// Read from RankList/RefreshTime.
    /// </summary>
    public static uint RefreshTime = 0;
    #endregion

    #region 回城任务开启
    public static uint OpenTask = 0;
    #endregion

    #region 最终奖励开启
    public static uint BigRewardOpen = 0;

    #endregion
    #region  竞速活动开启条件
    public static uint LengthChallengeOpen = 0;
    #endregion
    #region 漂移活动开启条件
    public static uint DriftChallengeOpen = 0;
    #endregion
    #region 每关卡显示宝马车的概率
    public static uint PopBmw = 0;
    #endregion
    #region PVP出来匹配时间
    /// <summary>
    /// Both read as plain unsigned integers from PVPRace/PVPOpenTime and PVPRace/PVPCloseTime.
    /// </summary>
    public static uint PVPOpenTime = 0;
    public static uint PVPCloseTime = 0;
    #endregion

    #region 主界面提示地址
    public static string m_NoticeURL;
    #endregion

    #region  PVP point
    /// <summary>
    /// Read from PVPRace/Ping.
    /// </summary>
    public static uint Ping = 0;
    #endregion

    #region 世界聊天和私聊时间
    /// <summary>
    /// Read from Chat/WorldInterval and Chat/FirendInterval.
    /// </summary>
    public static uint WorldInterval = 0;
    public static uint FirendInterval = 0;
    #endregion

    #region   模拟头像
    /// <summary>
    /// Read from Portrait/PlayerPortrait.
    /// </summary>
    public static uint PlayerPortraitCount = 0;
    #endregion

    #region 可选头像数量
    /// <summary>
    /// Read from Portrait/PortraitCount.
    /// </summary>
    public static uint LocationPortraitCount = 0;
    #endregion

    #region   区间奖励
    /// <summary>
    /// Bounds read from the Challenge node; TargetReward comes from Instance/TargetReward instead.
    /// </summary>
    public static uint LengthStart = 0;
    public static uint LengthEnd = 0;
    public static uint DriftStart = 0;
    public static uint DriftEnd = 0;
    public static uint TargetReward = 0;
    #endregion

    #region 竞速地图购买奖励的相关字符串
    /// <summary>
    /// Raw text of each buy-reward node, kept so getRaceRewardList can parse it later with reward
    /// types included.
    /// </summary>
    public static string m_N2ORaceBuyRewardStr;
    public static string m_DriftRaceBuyRewardStr;
    public static string m_TimeRaceBuyRewardStr;
    public static string m_ChallengeN2ORaceBuyRewardStr;
    public static string m_ChallengeDriftRaceBuyRewardStr;
    public static string m_MadN2ORaceBuyRewardStr;
    public static string m_MadDriftRaceBuyRewardStr;
    public static string m_MadTimeRaceBuyRewardStr;
    #endregion


    #region 最小的系统限制内存
    /// <summary>
    /// Read from the Cache/Max node.
    /// </summary>
    public static uint MinLimitMemory = 0;
    #endregion
    #region 更改名字消耗
    /// <summary>
    /// The '_'-separated parts of PlayerName/Change, left as strings; null when the node is absent.
    /// </summary>
    public static string[] m_changeNameCost = null;
    #endregion

    private static DataConfigGame m_Instance = null;
    /// <summary>
    /// Creates the instance lazily by adding this component to the scene object named
    /// UserDataConfigInfo, then caches it. GameObject.Find returns null when no such active object
    /// exists, and the AddComponent call would then throw.
    /// </summary>
    public static DataConfigGame Singleton()
    {
        if (m_Instance == null)
        {
            m_Instance = UnityEngine.GameObject.Find("UserDataConfigInfo").AddComponent<DataConfigGame>();
        }
        return m_Instance;
    }

    /// <summary>
    /// Reads every setting in a fixed order. Optional nodes are null-checked, but a parse failure,
    /// or a missing required buy-time or buy-reward node, throws partway through. Settings read
    /// before the failure keep their new values and the rest are left unchanged.
    /// </summary>
    public override void OnReadNode(System.Xml.XmlDocument xmlDoc)
    {
        XmlNode _node = null;
        _node = xmlDoc.SelectSingleNode("DataSet/CarTeam/Worth");
        if (_node != null)
        {
            string _orderInfo = _node.InnerXml;
            // With no Worth node, CarTeam_Worth keeps its null initializer.
            CarTeam_Worth = CommonFunction.Split<uint>(_orderInfo, ',').ToArray();
        }

        _node = xmlDoc.SelectSingleNode("DataSet/CarTeam/CreatCost");
        if (_node != null)
        {
            uint[] _checkInfo = CommonFunction.Split<uint>(_node.InnerXml, '_').ToArray();

            // A value that does not split into exactly two parts is ignored, and the previous pair
            // stays.
            if (_checkInfo != null && _checkInfo.Length == 2)
            {
                CarTeam_CreatCostType = _checkInfo[0];
                CarTeam_CreatCost = _checkInfo[1];
               
            }
        }

        _node = xmlDoc.SelectSingleNode("DataSet/CarTeam/MaintainTime");
        if (_node != null)
        {
            uint[] _checkInfo = CommonFunction.Split<uint>(_node.InnerXml, ',').ToArray();

            if (_checkInfo != null && _checkInfo.Length == 2)
            {
                CarTeam_MinMaintainTime = _checkInfo[0];
                CarTeam_MaxMaintainTime = _checkInfo[1];
               
            }
        }
        
        _node = xmlDoc.SelectSingleNode("DataSet/CarTeam/JoinCost");
        if (_node != null)
        {
            uint[] _checkInfo = CommonFunction.Split<uint>(_node.InnerXml, '_').ToArray();

            if (_checkInfo != null && _checkInfo.Length == 2)
            {
                CarTeam_JoinCostType = _checkInfo[0];
                CarTeam_JoinCost = _checkInfo[1];
            }
        }

        _node = xmlDoc.SelectSingleNode("DataSet/CarTeam/ProtectTime");
        if (_node != null)
        {
            // XmlConvert.ToUInt32 throws on text that is not a whole number in the uint range,
            // which ends the rest of this method.
            CarTeam_ProtectTime = System.Xml.XmlConvert.ToUInt32(_node.InnerText);
        }


        _node = xmlDoc.SelectSingleNode("DataSet/CarTeam/KickedCD");
        if (_node != null)
        {
            CarTeam_KickedCD = System.Xml.XmlConvert.ToUInt32(_node.InnerText);
        }
        _node = xmlDoc.SelectSingleNode("DataSet/CarTeam/OutLimitTime");
        if (_node != null)
        {
            CarTeam_EscapeCD= System.Xml.XmlConvert.ToUInt32(_node.InnerText);
        }
        _node = xmlDoc.SelectSingleNode("DataSet/CarTeam/TeamNameLength");
        if (_node != null)
        {
            CarTeam_TeamNameLength = System.Xml.XmlConvert.ToUInt32(_node.InnerText);
        }
        _node = xmlDoc.SelectSingleNode("DataSet/CarTeam/Contribution");
        if (_node != null)
        {
            CarTeam_ticketID = System.Xml.XmlConvert.ToUInt32(_node.InnerText);
        }

        _node = xmlDoc.SelectSingleNode("DataSet/CarTeam/KickCost");
        // _str is reused further down for the Friend/Delete and Friend/Given nodes.
        string _str = string.Empty;
        if (_node != null)
        {
            _str = _node.InnerXml;
            uint[] _arrayStr = OtherTool.SplitToUInt(_str, ',');
            // With only one value, only the kick cost type changes, and the cost keeps its
            // previous value.
            if (_arrayStr != null && _arrayStr.Length > 0)
            {
                if (_arrayStr.Length >= 1)
                {
                    CarTeam_KickMemberCostType =_arrayStr[0];
                }
                if (_arrayStr.Length >= 2)
                {
                    CarTeam_KickMemberCost = _arrayStr[1];
                }
            }
        }


        _node = xmlDoc.SelectSingleNode("DataSet/Indiana/IndianaDiamond");
        if (_node != null)
        {
            IndianaDiamond = System.Xml.XmlConvert.ToUInt32(_node.InnerText);
        }
        _node = xmlDoc.SelectSingleNode("DataSet/Indiana/FreeLimit");
        if (_node != null)
        {
            FreeLimit = System.Xml.XmlConvert.ToUInt32(_node.InnerText);
        }

        _node = xmlDoc.SelectSingleNode("DataSet/Indiana/IndianahonorRatio");
        if (_node != null)
        {
            LotteryHonorRatio = System.Xml.XmlConvert.ToUInt32(_node.InnerText);
        }
        _node = xmlDoc.SelectSingleNode("DataSet/TeamRace/RaceSecond");
        if (_node != null)
        {
            CarTeam_gameStartTime = System.Xml.XmlConvert.ToUInt32(_node.InnerText);
        }

        _node = xmlDoc.SelectSingleNode("DataSet/TeamRace/RewardSecond");
        if (_node != null)
        {
            CarTeam_gameRewardTime = System.Xml.XmlConvert.ToUInt32(_node.InnerText);
        }
        _node = xmlDoc.SelectSingleNode("DataSet/TeamRace/RaceTime");
        if (_node != null)
        {
            CarTeam_gameStartTimeTxt = _node.InnerText;
        }
        _node = xmlDoc.SelectSingleNode("DataSet/TeamRace/RewardTime");
        if (_node != null)
        {
            CarTeam_gameRewardTimeTxt = _node.InnerText;
        }
        _node = xmlDoc.SelectSingleNode("DataSet/TeamRace/Power");
        if (_node != null)
        {
            m_CarTeamPower = System.Xml.XmlConvert.ToUInt32(_node.InnerText);
        }

            _node = xmlDoc.SelectSingleNode("DataSet/RankList/TeamRefreshTime");
            if (_node != null)
            {
                CarTeam_RankReqSpaceTime = System.Xml.XmlConvert.ToUInt32(_node.InnerText);
            }
            _node = xmlDoc.SelectSingleNode("DataSet/PVPRace/SixFirst");
            if (_node != null)
            {
                // Add appends, so each entry's position follows the order of these reads and of
                // the nodes that are present.
                m_PVPSixIntegralList.Add(System.Xml.XmlConvert.ToUInt32(_node.InnerText));
            }
            _node = xmlDoc.SelectSingleNode("DataSet/PVPRace/SixSecond");
            if (_node != null)
            {
                m_PVPSixIntegralList.Add(System.Xml.XmlConvert.ToUInt32(_node.InnerText));
            }
            _node = xmlDoc.SelectSingleNode("DataSet/PVPRace/SixThird");
            if (_node != null)
            {
                m_PVPSixIntegralList.Add(System.Xml.XmlConvert.ToUInt32(_node.InnerText));
            }

            _node = xmlDoc.SelectSingleNode("DataSet/PVPRace/TwoFirst");
            if (_node != null)
            {
                m_PVPTwoIntegralList.Add(System.Xml.XmlConvert.ToUInt32(_node.InnerText));
            }

            _node = xmlDoc.SelectSingleNode("DataSet/Energy/EnergyRecovery");
            if (_node != null)
            {
                EnergyRecovery = System.Xml.XmlConvert.ToUInt32(_node.InnerText);
            }
             _node = xmlDoc.SelectSingleNode("DataSet/Energy/EnergyRecoveryTime");
            if (_node != null)
            {
                EnergyRecoveryTime = System.Xml.XmlConvert.ToUInt32(_node.InnerText);
            }

            _node = xmlDoc.SelectSingleNode("DataSet/Energy/EnergyBuying");
            if (_node != null)
            {
                EnergyBuying = System.Xml.XmlConvert.ToUInt32(_node.InnerText);
            }
          
            _node = xmlDoc.SelectSingleNode("DataSet/Instance/FrontStarOpen");
            if (_node != null)
            {
                FrontStarOpen = System.Xml.XmlConvert.ToUInt32(_node.InnerText);
            }
            _node = xmlDoc.SelectSingleNode("DataSet/Instance/TargetReward");
            if (_node != null)
            {
                TargetReward = System.Xml.XmlConvert.ToUInt32(_node.InnerText);
            }
            
            _node = xmlDoc.SelectSingleNode("DataSet/Instance/ReturnMain");
            // The list is replaced before the node check, so an absent node leaves an empty list
            // rather than null.
            m_ReturnMainList = new List<string[]>();
            if (_node != null)
            {
                foreach (string elem in _node.InnerText.Split(','))
                {
                    m_ReturnMainList.Add(elem.Split('_'));
                }
            }

            _node = xmlDoc.SelectSingleNode("DataSet/OpenTask/UpdateTask");
            if (_node != null)
            {
                OpenTask = System.Xml.XmlConvert.ToUInt32(_node.InnerText);
            }

            _node = xmlDoc.SelectSingleNode("DataSet/SubUnit/ExpGold");
            if (_node != null)
            {
                // Needs at least two '_' parts. Fewer parts throw IndexOutOfRangeException, and
                // non-numeric text throws from uint.Parse.
                string[] _strarray = _node.InnerText.Split('_');
                PartUpCostType = uint.Parse( _strarray[0]);
                PartUpCostNum = uint.Parse(_strarray[1]);
            }

            _node = xmlDoc.SelectSingleNode("DataSet/PlayerName/Change");
            if (_node != null)
            {
                m_changeNameCost = _node.InnerText.Split('_');
            }

            _node = xmlDoc.SelectSingleNode("DataSet/Friend/Linmit");
            if (_node != null)
            {
                Friend_Limit = System.Xml.XmlConvert.ToUInt32(_node.InnerText);
            }
            _node = xmlDoc.SelectSingleNode("DataSet/Friend/Delete");
            if (_node != null)
            {
                _str = _node.InnerXml;
                int[] _arrayStr = OtherTool.SplitToInt(_str, ',');
                if (_arrayStr != null && _arrayStr.Length > 0)
                {
                    if (_arrayStr.Length >= 1)
                    {
                        // Any non-zero first value enables deletion; for example, "1,2,50" gives
                        // true, cost type 2 and cost 50.
                        Friend_CanDel =  _arrayStr[0]!=0;
                    }
                    if (_arrayStr.Length >= 2)
                    {
                        Friend_CostType = _arrayStr[1];
                    }
                    if (_arrayStr.Length >= 3)
                    {
                        Friend_CancelCost = _arrayStr[2];
                    }
                }
            }
            _node = xmlDoc.SelectSingleNode("DataSet/Friend/Given");
            if (_node != null)
            {
                _str = _node.InnerXml;
                uint[] _arrayStr = OtherTool.SplitToUInt(_str, ',');
                if (_arrayStr != null && _arrayStr.Length > 0)
                {
                    if (_arrayStr.Length >= 1)
                    {
                        Friend_BeGivenCount = _arrayStr[0];
                    }
                    if (_arrayStr.Length >= 2)
                    {
                        Friend_GivenType = _arrayStr[1];
                    }
                    if (_arrayStr.Length >= 3)
                    {
                        Friend_PresentResetTime =_arrayStr[2];
                    }
                }
            }


        

            _node = xmlDoc.SelectSingleNode("DataSet/Campaign/ActiveIns");
            if (_node != null)
            {
                activity_pass_checkpoint = System.Xml.XmlConvert.ToUInt32(_node.InnerText);
            }
         

            _node = xmlDoc.SelectSingleNode("DataSet/RankList/RefreshTime");
            if (_node != null)
            {
                RefreshTime = System.Xml.XmlConvert.ToUInt32(_node.InnerText);
            }

            _node = xmlDoc.SelectSingleNode("DataSet/PVPRace/PVPOpenTime");
            if (_node != null)
            {
                PVPOpenTime = System.Xml.XmlConvert.ToUInt32(_node.InnerText);
            }
            _node = xmlDoc.SelectSingleNode("DataSet/PVPRace/PVPCloseTime");
            if (_node != null)
            {
                PVPCloseTime = System.Xml.XmlConvert.ToUInt32(_node.InnerText);
            }
            _node = xmlDoc.SelectSingleNode("DataSet/PVPRace/Ping");
            if (_node != null)
            {
                Ping = System.Xml.XmlConvert.ToUInt32(_node.InnerText);
            }
            _node = xmlDoc.SelectSingleNode("DataSet/Chat/WorldInterval");
            if (_node != null)
            {
                WorldInterval = System.Xml.XmlConvert.ToUInt32(_node.InnerText);
            }
            _node = xmlDoc.SelectSingleNode("DataSet/Chat/FirendInterval");
            if (_node != null)
            {
                FirendInterval = System.Xml.XmlConvert.ToUInt32(_node.InnerText);
            }
            _node = xmlDoc.SelectSingleNode("DataSet/Portrait/PortraitCount");
            if (_node != null)
            {
                LocationPortraitCount = System.Xml.XmlConvert.ToUInt32(_node.InnerText);
            }
            _node = xmlDoc.SelectSingleNode("DataSet/Cache/Max");
            if (_node != null)
            {
                MinLimitMemory = System.Xml.XmlConvert.ToUInt32(_node.InnerText);
            }
            _node = xmlDoc.SelectSingleNode("DataSet/Challenge/LengthStart");
            if (_node != null)
            {
                LengthStart = System.Xml.XmlConvert.ToUInt32(_node.InnerText);
            }
            _node = xmlDoc.SelectSingleNode("DataSet/Challenge/LengthEnd");

            if (_node != null)
            {
                LengthEnd = System.Xml.XmlConvert.ToUInt32(_node.InnerText);
            }
            _node = xmlDoc.SelectSingleNode("DataSet/Challenge/DriftStart");

            if (_node != null)
            {
                DriftStart = System.Xml.XmlConvert.ToUInt32(_node.InnerText);
            }
            _node = xmlDoc.SelectSingleNode("DataSet/Challenge/DriftEnd");

            if (_node != null)
            {
                DriftEnd = System.Xml.XmlConvert.ToUInt32(_node.InnerText);
            }
            _node = xmlDoc.SelectSingleNode("DataSet/Campaign/BigRewardOpen ");

            if (_node != null)
            {
                BigRewardOpen = System.Xml.XmlConvert.ToUInt32(_node.InnerText);
            }
            _node = xmlDoc.SelectSingleNode("DataSet/Campaign/LengthChallengeOpen  ");

            if (_node != null)
            {
                LengthChallengeOpen = System.Xml.XmlConvert.ToUInt32(_node.InnerText);
            }
            _node = xmlDoc.SelectSingleNode("DataSet/Campaign/DriftChallengeOpen  ");

            if (_node != null)
            {
                DriftChallengeOpen = System.Xml.XmlConvert.ToUInt32(_node.InnerText);
            }

            _node = xmlDoc.SelectSingleNode("DataSet/Common/PopBmw");

            if (_node != null)
            {
                PopBmw = System.Xml.XmlConvert.ToUInt32(_node.InnerText);
            }

            // Each call appends to the static lists passed in. The path must exist, because
            // ConvertToBuyTimeInfo reads its InnerText without a null check.
            ConvertToBuyTimeInfo(ref Classical_Distance_Time_Add, ref Classical_Distance_Time_Price, xmlDoc, "DataSet/ClassicRace/TimeRaceBuyTime");
            ConvertToBuyTimeInfo(ref Classical_Drift_Time_Add, ref Classical_Drift_Time_Price, xmlDoc, "DataSet/ClassicRace/DriftRaceBuyTime");
            ConvertToBuyTimeInfo(ref Classical_No2_Time_Add, ref Classical_No2_Time_Price, xmlDoc, "DataSet/ClassicRace/N2ORaceBuyTime");

            ConvertToBuyTimeInfo(ref Challenge_No2_Time_Add, ref Challenge_No2_Time_Price, xmlDoc, "DataSet/Challenge/ChallengeN2ORaceBuyTime");
            ConvertToBuyTimeInfo(ref Challenge_Drift_Time_Add, ref Challenge_Drift_Time_Price, xmlDoc, "DataSet/Challenge/ChallengeDriftRaceBuyTime");
        ConvertToBuyTimeInfo(ref MadMan_Distance_Time_Add, ref MadMan_Distance_Time_Price, xmlDoc, "DataSet/MadMan/MadTimeRaceBuyTime");
        ConvertToBuyTimeInfo(ref MadMan_Drift_Time_Add, ref MadMan_Drift_Time_Price, xmlDoc, "DataSet/MadMan/MadDriftRaceBuyTime");
        ConvertToBuyTimeInfo(ref MadMan_No2_Time_Add, ref MadMan_No2_Time_Price, xmlDoc, "DataSet/MadMan/MadN2ORaceBuyTime");
        // Each call appends one reward per entry. As with the buy-time calls, a missing path
        // throws.
        ConvertTobuyTimeReward(ref BuyTimeNo2RewardList, xmlDoc, "DataSet/ClassicRace/N2ORaceBuyReward");
            ConvertTobuyTimeReward(ref BuyTimeDriftRewardList, xmlDoc, "DataSet/ClassicRace/DriftRaceBuyReward");
            ConvertTobuyTimeReward(ref BuyTimeDistanceRewardList, xmlDoc, "DataSet/ClassicRace/TimeRaceBuyReward");
        //竞速地图
        ConvertTobuyTimeReward(ref MadManBuyTimeNo2RewardList, xmlDoc, "DataSet/MadMan/MadN2ORaceBuyReward");
        ConvertTobuyTimeReward(ref MadManBuyTimeDriftRewardList, xmlDoc, "DataSet/MadMan/MadDriftRaceBuyReward");
        ConvertTobuyTimeReward(ref MadManBuyTimeDistanceRewardList, xmlDoc, "DataSet/MadMan/MadTimeRaceBuyReward");
            ConvertTobuyTimeReward(ref ChallengeBuyTimeDistanceRewardList, xmlDoc, "DataSet/Challenge/ChallengeN2ORaceBuyReward");
            ConvertTobuyTimeReward(ref ChallengeBuyTimeDriftRewardList, xmlDoc, "DataSet/Challenge/ChallengeDriftRaceBuyReward");


            // These nodes are read without null checks, so each must exist or a
            // NullReferenceException stops the load. Their text is the same text parsed into the
            // reward lists just above.
            m_N2ORaceBuyRewardStr = xmlDoc.SelectSingleNode("DataSet/ClassicRace/N2ORaceBuyReward").InnerText;
            m_DriftRaceBuyRewardStr = xmlDoc.SelectSingleNode("DataSet/ClassicRace/DriftRaceBuyReward").InnerText;
            m_TimeRaceBuyRewardStr = xmlDoc.SelectSingleNode("DataSet/ClassicRace/TimeRaceBuyReward").InnerText;

            m_ChallengeN2ORaceBuyRewardStr = xmlDoc.SelectSingleNode("DataSet/Challenge/ChallengeN2ORaceBuyReward").InnerText;
            m_ChallengeDriftRaceBuyRewardStr = xmlDoc.SelectSingleNode("DataSet/Challenge/ChallengeDriftRaceBuyReward").InnerText;

            m_MadN2ORaceBuyRewardStr = xmlDoc.SelectSingleNode("DataSet/MadMan/MadN2ORaceBuyReward").InnerText;
            m_MadDriftRaceBuyRewardStr = xmlDoc.SelectSingleNode("DataSet/MadMan/MadDriftRaceBuyReward").InnerText;
            m_MadTimeRaceBuyRewardStr = xmlDoc.SelectSingleNode("DataSet/MadMan/MadTimeRaceBuyReward").InnerText;


        // The map is not cleared first; each pair sets or overwrites one key.
        _node = xmlDoc.SelectSingleNode("DataSet/CarGiven/Instance");
        if (_node != null)
        {
            string[] star_unlock_cars = OtherTool.SplitToString(_node.InnerText, ',');
            for (int i = 0; i < star_unlock_cars.Length; i++)
            {
                string[] temp = OtherTool.SplitToString(star_unlock_cars[i], '_');
                // Example: "3_101,5_102" maps 3 to 101 and 5 to 102. An entry without a '_' part
                // throws on temp[1].
                unlockStar_Cars[XmlConvert.ToUInt32(temp[0])] = XmlConvert.ToUInt32(temp[1]);
            }
        }


        _node = xmlDoc.SelectSingleNode("DataSet/Portrait/PlayerPortrait");
        if (_node != null)
            {
                PlayerPortraitCount = System.Xml.XmlConvert.ToUInt32(_node.InnerText);
            }
        }
    /// <summary>
    /// Splits the node text into comma entries and each entry into '_' fields. Field 0 goes to
    /// PriceList, and field 1, cast to int and stored as ObscuredInt, goes to TimeList. For
    /// example, "20_10,40_25" appends prices 20 and 40 and times 10 and 25, keeping the two lists
    /// index-aligned. An entry with fewer than two fields throws partway, and a missing node throws
    /// before anything is added.
    /// </summary>
    private void ConvertToBuyTimeInfo(ref List<ObscuredInt> TimeList,ref List<uint>PriceList ,XmlDocument xmlDoc, string NodeName)
    {
        uint[] TempArr;
        foreach (string elem in OtherTool.SplitToString(xmlDoc.SelectSingleNode(NodeName).InnerText, ','))
        {
            TempArr = OtherTool.SplitToUInt(elem, '_');
            PriceList.Add(TempArr[0]);
            // In C#'s default unchecked context, a value above int.MaxValue wraps to a negative
            // int here.
            TimeList.Add((int)TempArr[1]);
        }
        
    }
    /// <summary>
    /// Builds one StructBuyTimeReward per comma entry. Each '|' item in an entry is split on '_',
    /// and fields 1 and 2 become one StructBuyTimeRewardItemInfo, while field 0 is not used here.
    /// For example, "1_500_2|2_7_1,1_900_3" yields two rewards: the first with items (500,2) and
    /// (7,1), the second with (900,3). An item with fewer than three fields throws on indexing.
    /// </summary>
    private void ConvertTobuyTimeReward(ref List<StructBuyTimeReward> RewardList, XmlDocument xmlDoc, string NodeName)
    {
        string[] FirstSplitArr;
        uint[] sencondArr;
        StructBuyTimeReward TempRewarInfo;
        foreach (string elem in OtherTool.SplitToString(xmlDoc.SelectSingleNode(NodeName).InnerText, ','))
        {
            TempRewarInfo = new StructBuyTimeReward();
            FirstSplitArr=OtherTool.SplitToString(elem,'|');
            foreach (string Sencond in FirstSplitArr)
            {
                sencondArr = OtherTool.SplitToUInt(Sencond, '_');
                TempRewarInfo.mRewardInfo.Add(new StructBuyTimeRewardItemInfo(sencondArr[1], sencondArr[2]));
            }
            RewardList.Add(TempRewarInfo);
        }
        
    }
    /// <summary>
    /// Parses a reward string laid out like the buy-reward nodes into one list per comma entry.
    /// Unlike ConvertTobuyTimeReward, it keeps field 0 and maps it through ConfigRewardType and
    /// AwardHandle.GetRewardType. It skips empty items and items with fewer than three fields
    /// instead of throwing, though non-numeric fields still throw from uint.Parse. For example,
    /// "1_500_2|,9" gives two lists: the first holds one reward with id 500 and value 2, and the
    /// second is empty.
    /// </summary>
    public  List<List<RewardElemInfo>> getRaceRewardList(string xml)
    {
        RewardElemInfo reward;
        List<List<RewardElemInfo>> returnList = new List<List<RewardElemInfo>>();
        List<RewardElemInfo> rewardElemList;
        string[] _array = null;
        string[] _itemArray = null;
        foreach (string _str in OtherTool.SplitToString(xml, ','))
        {
            rewardElemList = new List<RewardElemInfo>();
            _array = _str.Split('|');
            for (int i = 0; i < _array.Length; i++)
            {
                if (_array[i] != string.Empty)
                {
                    _itemArray = _array[i].Split('_');
                    if (_itemArray.Length >= 3)
                    {
                        reward = new RewardElemInfo();
                        reward.type = AwardHandle.GetRewardType((ConfigRewardType)uint.Parse(_itemArray[0]));
                        reward.id = uint.Parse(_itemArray[1]);
                        reward.value = uint.Parse(_itemArray[2]);
                        rewardElemList.Add(reward);
                    }
                }
            }
            // An entry with no valid item still adds an empty list, so the outer index keeps
            // matching the entry index in the string.
            returnList.Add(rewardElemList);
        }
        return returnList;
    }


    /// <summary>
    /// 在排行榜控制符的时间内 国服
    /// </summary>
    public bool IsTeamRaceRewardTime
    {
        get
        {
            // True when the seconds passed today fall in [CarTeam_gameRewardTime,
            // CarTeam_gameStartTime). For example, with 3600 and 7200, 5000 is inside the window
            // and 7200 is not. If the reward time is not below the start time, the result is
            // always false.
            uint _seconds = TimeUtils.GetTodayPassSeconds;
            return _seconds >=   CarTeam_gameRewardTime    &&
                       _seconds <    CarTeam_gameStartTime  ;
        }
    }
    /// <summary>
    /// Nothing is released here, so all static settings keep their values after a purge.
    /// </summary>
    public override void Purge()
    {

    }

}
