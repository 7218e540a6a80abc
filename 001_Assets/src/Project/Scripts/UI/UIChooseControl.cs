/*
 * Control-scheme picker. Start gathers the child icons, wires each back to this panel, marks the
 * first one selected and resets the global control choice to 0. A click on an icon arrives in
 * ClickSwitch, which parses the icon's GameObject name as the index, highlights only that icon and
 * stores the index globally. While enabled it answers the enter-scene reply with a
 * resources-loaded message unless a relogin is in progress, and ClickReturn hides the panel,
 * starts the green-hand level and hands the stored choice to the guide manager.
 */
using UnityEngine;


/// <summary>
/// 选择控制
/// </summary>
public class UIChooseControl : UIBase
{
    public UIChooseControl_Icon[] mChild;

    private int CurrentControl;
    

	void Start()
    {
        CurrentControl = 0;

        mChild = gameObject.GetComponentsInChildren<UIChooseControl_Icon>();

        for (int i = 0; i < mChild.Length; i++)
        {
            mChild[i].InitWithFather(this);

            // CurrentControl was just set to 0, so the first icon starts selected.
            if (CurrentControl == i || (i == 0 && CurrentControl < 0))
            {
                mChild[i].SetIsSelect(true);
            }
            else
            {
                mChild[i].SetIsSelect(false);
            }
        }


        // Entering the picker resets the global choice to match that default.
        GlobalValueManager.SetIsEnableOtherControl(0);
    }



	#region 监听

	/// <summary>
	/// Registering here and removing in OnDisable keeps the handler active only while the panel is
	/// enabled.
	/// </summary>
	private void OnEnable()
	{
        //监听进入场景协议
        RegistEvent(GameEvent.WebEvent.kMSGIDX_REP_ENTER_SCENE, OnHandleEnterScene);
	}

	private void OnDisable()
	{
		//移除监听监听进入场景协议
		UnRegistEvent(GameEvent.WebEvent.kMSGIDX_REP_ENTER_SCENE, OnHandleEnterScene);
	}
	#endregion



	#region 协议

    /// <summary>
    /// 收到进入场景成功协议
    /// </summary>
    /// <param name="pSender"></param>
    /// <returns></returns>
    private object OnHandleEnterScene(object pSender)
    {
        //如果正在重连则返回
		if (NetReLoginFlow.Singleton().GetIsRelogin())
		{
			return null;
		}

        //发送资源加载完毕协议
        SendEvent(GameEvent.WebEvent.kMSGIDX_SCENE_RES_LOADED, new zenvodor.protocol.c2ss.SceneResLoaded());

        return null;
    }
	#endregion




    /// <summary>
    /// 点击切换
    /// </summary>
    /// <param name="pSender"></param>
    public void ClickSwitch(UIChooseControl_Icon pSender)
    {
        LogManager.Log(pSender);

        // The icon's GameObject name is the index, so names must parse as integers such as "0" or
        // "1"; anything else throws.
        int TargetIndex = int.Parse(pSender.name);

        if (TargetIndex != CurrentControl)
        {
            CurrentControl = TargetIndex;
        }

        for (int i = 0; i < mChild.Length; i++)
        {
            if (mChild[i] == pSender)
            {
                mChild[i].SetIsSelect(true);
            }
            else
            {
                mChild[i].SetIsSelect(false);
            }
        }

        GlobalValueManager.SetIsEnableOtherControl(TargetIndex);
    }

    /// <summary>
    /// 点击结束
    /// </summary>
    public void ClickExit()
    {
   
    }

    /// <summary>
    /// 点击返回
    /// </summary>
    public void ClickReturn()
    {
        SendEvent(GameEvent.UIEvent.EVENT_UI_HIDE_UI, name);
        GameObject.Find("Main").GetComponent<MainGreenHand>().StartGreenHandLevel();
        // The guide flag is the stored index plus one, e.g. choice 1 is passed as 2.
        UIGuideManager.Singleton().setGreenHandGuideUserControlFlag(GlobalValueManager.GetIsEnableOtherControl() + 1);
    }

}
