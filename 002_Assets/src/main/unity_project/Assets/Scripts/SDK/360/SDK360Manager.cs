using UnityEngine;

public class SDK360Manager : MonoBehaviour {

    //实体
    static SDK360Manager m_Interface;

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

    }

    public void SetUserInfo(string QID)
    {

    }
    
    public void DoPay(string QID, string UserID,string ProductID , int Price,string UserName, string BillNO,string ItemName,string NotifyURI)
    {

    }

    public void Logout()
    {

    }
}
