/*
 * Rewrites login-reward config entries when the player already owns the car they reward, then may
 * reopen the main interface. Entries of MainType 4 whose car is owned are overwritten in place
 * with the entry named by ChangeID. The static is_show flag decides the reopen, which is skipped
 * during a relogin.
 */
using System.Collections.Generic;
//登陆天数领取奖励管理
public class LoginRewardDataManager : Controller
{
    public LoginRewardDataManager()
    {
    }
    /// <summary>
    /// Static and shared by all instances; when true, a car-list update reopens the main interface
    /// unless a relogin is in progress.
    /// </summary>
    public static bool is_show = false;

    private void OnEnable()
    {
    }

    private void OnDisable()
    {
    }

	//登陆天数领取奖励
	private object OnListenUpdateCarList(object pSender)
	{
        LogManager.Log("[packet]OnListenUpdateCarList");
        DataUserCarPort carPort = DataUserManager.Singleton().GetUserCarPort();
        Dictionary<uint, LoginRewardConfigInfo> dic = DataConfigLoginReward.Singleton().infoDic;
        foreach(LoginRewardConfigInfo config in dic.Values)
        {
            if(config.MainType == 4)
            {
                if (carPort.GetIsOwnCar(config.TypeArray)) // 玩家拥有这辆车
                {
                    LoginRewardConfigInfo newData = DataConfigLoginReward.Singleton().GetInfo(config.ChangeID);
                    if (newData != null)
                    {
                        // Writes into the shared dictionary entry, so later lookups through
                        // infoDic see the replacement data.
                        config.Copy(newData);
                    }
                    else
                    {
                        LogManager.Log("LoginRewardDataManager::OnListenUpdateCarList - 错误ID:" + config.ChangeID);
                    }

                }
            }
        }
        LogManager.Log("is_show:" + is_show + " IsRelogin:" + NetReLoginFlow.Singleton().GetIsRelogin());
        if (is_show && !NetReLoginFlow.Singleton().GetIsRelogin())
        {
            //显示签到图标
            SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, "UIMainInterface");
        }
        
		return null;

	}
}
