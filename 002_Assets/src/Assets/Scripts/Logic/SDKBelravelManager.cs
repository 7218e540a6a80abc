using System;
using UnityEngine;
 
public class SDKBelravelManager : Controller
{
	private static SDKBelravelManager m_Interface = null;
		

	public static SDKBelravelManager Singleton()
	{
		return m_Interface;
	}
 
	private void Awake()
	{
		m_Interface = this;
	}
 
	private void OnEnable(){
	}
 
	private void OnDisable(){}
	
	private  void Start () {
	}

	public void InitSDK()
	{
	}
	
	public void Login()
	{

	}
	
	public void Logout()
	{

	}

	private System.Object OnHandleLoginResult(System.Object pSender)
	{
		return null;
	}
	
	public void DoPay(String UserID, 
	               String BillNO, 
	               String ItemName, 
	               UInt32 ProductID,
	               int Price, 
	               String NotifyURI, 
	               String PlatformID)
	{
	}
}
