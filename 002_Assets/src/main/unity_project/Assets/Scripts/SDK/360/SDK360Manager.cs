/*
 * A scene component giving static access to one SDK360 wrapper. Awake stores the instance for
 * Singleton(), which returns null before any Awake runs and the last awakened instance if there
 * are several. Login, DoPay and Logout build their parameters and call the wrapper, discarding its
 * result.
 */
using UnityEngine;

public class SDK360Manager : MonoBehaviour {

    //实体
    static SDK360Manager m_Interface;

    SDK360 mSDK = new SDK360();

    //单件
    public static SDK360Manager Singleton()
    {
		return m_Interface;
    }

    void Awake()
    {
        m_Interface = this;
    }

    // Use this for initialization
    void Start () {
	}

	public void InitSDK()
    {

    }
    
    public void Login()
    {
        mSDK.Login(new SDK360LoginParams());

    }

    public void SetUserInfo(string QID)
    {

    }
    
    public void DoPay(string QID, string UserID,string ProductID , int Price,string UserName, string BillNO,string ItemName,string NotifyURI)
    {
        SDK360PayInfo info = new SDK360PayInfo();
        info.qihooUserId = QID;
        // Price is sent as its integer text, so 600 becomes "600". exchangeRate keeps its default
        // of "1".
        info.moneyAmount = Price.ToString();
        info.productName = ItemName;
        info.productID = ProductID;
        info.notifyURI = NotifyURI;
        info.appUserName = UserName;
        info.appUserId = UserID;
        info.appOrderId = BillNO;
        mSDK.DoPay(info);

    }

    public void Logout()
    {
        mSDK.Logout(null);

    }
}
