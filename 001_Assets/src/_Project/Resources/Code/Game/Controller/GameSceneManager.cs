/*
 * Listens for fight events that build, rebuild and tear down the level. An init-level event stores
 * the level data and starts a coroutine. The coroutine unloads the old level root, instantiates
 * the map prefab, attaches a GameSceneBase subclass chosen by main and sub type, adds mesh and
 * small-map children and starts the level. A lock flag stops a second build while one is running.
 * A change-user event aborts any build, destroys the level and shows the login UI, either at once
 * or after a 1.2 countdown run in Update.
 */
using UnityEngine;
using System.Collections;
using static GameEvent;

/// <summary>
/// Game Scene Manager. 游戏内场景管理器.
/// </summary>
public class GameSceneManager : Controller
{
	/// <summary>
	/// Set in Awake; Singleton() returns null until this component has woken.
	/// </summary>
	private static GameSceneManager m_Instance;
	/// <summary>
	/// Last level data received, kept so that a null init argument or a reinit event rebuilds the
	/// same level.
	/// </summary>
	private DataLevelSendInfo m_DataLevelSendInfo;
    /// <summary>
    /// True from the start of WaitCreateLevel until its last step; cleared only there or by the
    /// change-user handler.
    /// </summary>
    private bool IsLock;
	public GameSceneBase mCurrentLevel;

	public GameSceneManager()
	{
	}
	
	static public GameSceneManager Singleton()
	{
		return m_Instance;
	}
	
	void Awake()
	{
		m_Instance = this;		
	}
	
	void OnEnable()
	{
		this.RegistEvent(FightingEvent.EVENT_FIGHT_INIT_LEVEL, new RegistFunction(OnHandleInitLevel));
		this.RegistEvent(FightingEvent.EVENT_FIGHT_GAME_OVER, new RegistFunction(OnHandleGameOver));
		this.RegistEvent(FightingEvent.EVENT_FIGHT_INIT_LEVEL_START, new RegistFunction(OnHandleInitLevelStart));
		this.RegistEvent(FightingEvent.EVENT_FIGHT_INIT_LEVEL_FINISH, new RegistFunction(OnHandleInitLevelFinish));
		this.RegistEvent(FightingEvent.EVENT_FIGHT_REINIT_LEVEL, new RegistFunction(OnHandleReInitLevel));
		this.RegistEvent(FightingEvent.EVENT_FIGHT_CHANGE_USER, new RegistFunction(OnHandleChangleUser));
    }
    
    void OnDisable()
    {
        this.UnRegistEvent(FightingEvent.EVENT_FIGHT_INIT_LEVEL, new RegistFunction(OnHandleInitLevel));
        this.UnRegistEvent(FightingEvent.EVENT_FIGHT_GAME_OVER, new RegistFunction(OnHandleGameOver));
        this.UnRegistEvent(FightingEvent.EVENT_FIGHT_INIT_LEVEL_START, new RegistFunction(OnHandleInitLevelStart));
        this.UnRegistEvent(FightingEvent.EVENT_FIGHT_INIT_LEVEL_FINISH, new RegistFunction(OnHandleInitLevelFinish));
        this.UnRegistEvent(FightingEvent.EVENT_FIGHT_REINIT_LEVEL, new RegistFunction(OnHandleReInitLevel));
        this.UnRegistEvent(FightingEvent.EVENT_FIGHT_CHANGE_USER, new RegistFunction(OnHandleChangleUser));
    }

	/// <summary>
	/// A null argument reuses the stored data, so the previous level loads again; a non-null one
	/// must be a DataLevelSendInfo and is also cached globally.
	/// </summary>
	object OnHandleInitLevel(object arg)
	{
		if (arg != null)
		{
			m_DataLevelSendInfo = (DataLevelSendInfo)arg;
			//Update the Last Game Level Info
			GlobalCacheValueManager.m_LastDataLevelSendInfo = arg;
		}
		SoundManager.Singleton().StopAllSafety();
		StartLoadScene(m_DataLevelSendInfo);
		return null;
	}
	
	/// <summary>
	/// Requires an earlier init-level event to have stored data, since StartLoadScene reads its ID.
	/// </summary>
	object OnHandleReInitLevel(object pSender)
	{		
		StartLoadScene(m_DataLevelSendInfo);
		return null;
	}

	/// <summary>
	/// This handler and the init-start one forward to the current level, so one must exist when the
	/// event arrives.
	/// </summary>
	object OnHandleGameOver(object pSender)
	{
		mCurrentLevel.InitConnectNet();
		return null;
	}
	
	object OnHandleInitLevelStart(object pSender)
	{
		mCurrentLevel.SetIsConnectNet();
		return null;
	}
	
	object OnHandleInitLevelFinish(object pSender)
	{
		SendEvent(UIEvent.EVENT_UI_HIDE_LOADING_BLOCK,0.1f);
		return null;
	}

	void StartLoadScene( DataLevelSendInfo vDataLevelSendInfo)
	{
		SendEvent(SceneEvent.EVENT_SCENE_WILL_LOAD,null);
		Debug.Log("Init Target Scene:" + vDataLevelSendInfo.ID);
        StartCoroutine(WaitCreateLevel(vDataLevelSendInfo));
	}
	
	IEnumerator WaitCreateLevel(DataLevelSendInfo pSender)
	{
        // A request that arrives while a build runs is logged and dropped, not queued.
        if (IsLock)
        {
            Debug.LogError("[SceneError]:Create Scene When Lock");
            yield break;
        }
        IsLock = true;
		SendEvent(UIEvent.EVENT_UI_SHOW_LOADING_BLOCK);
		//Destory Old
        yield return new WaitForSeconds(0.1f);
        SendEvent(UIEvent.EVENT_UI_SHOW_LOADING_GAMESTATE_CHANGE, 2);
        // An exception while tearing down the old level is shown as a tip, and the load still
        // continues.
        try
        {
            if (mCurrentLevel != null)
            {
                // Destroyed immediately so the old level is gone before unused assets are unloaded
                // just below.
                DestroyImmediate(mCurrentLevel.gameObject);
                mCurrentLevel = null;
                Resources.UnloadUnusedAssets();
                System.GC.Collect();
            }
        }
        catch (System.Exception exc)
        {
            SendEvent(UIEvent.EVENT_UI_SHOW_UITIP, new UITipShowInfo(Localization.Get("UITIP_HINT"), "遇到致命BUG：" + exc.ToString(), new string[] { "确定" }));
        }
		//Free Memory
        yield return new WaitForSeconds(0.1f);
        // Only IDs above 10000 also clear loaded car and girl resources; ID 10001 clears them, ID
        // 10000 keeps them.
        if (pSender.ID > 10000 && CarResourcesManager.Singleton() != null)
        {
            CarResourcesManager.Singleton().DeleteAll();
            GirlResourcesManager.Singleton().DeleteAllGirl();
        }
        yield return new WaitForSeconds(0.1f);
        SendEvent(WebEvent.EVENT_WEB_ENABLE_NETWORK_CONDITION_CHECK,true);
		//Create New
        SendEvent(UIEvent.EVENT_UI_SHOW_LOADING_GAMESTATE_CHANGE, 3);
		LogManager.LogWarning("MapPrefab"+pSender.MapPrefab);
		GameObject rootObj =(GameObject)Instantiate(ResourcesManager.Singleton().LoadGameSceneObj(pSender.MapPrefab));
		mCurrentLevel = rootObj.GetComponent<GameSceneBase>(); 
		// A prefab that already has a GameSceneBase keeps it; otherwise the type follows MainType,
		// e.g. 3 with SubType 13 gets GameSceneMainClassicsPursue, 3 with any other SubType gets
		// GameSceneMainClassics, and an unlisted MainType such as 1 gets GameSceneMainGame.
		if (mCurrentLevel == null)
		{
			switch (pSender.MainType)
			{
			case 0:
				this.mCurrentLevel = rootObj.AddComponent<GameSceneMainCarrer>();
				break;
			case 7:
				this.mCurrentLevel = rootObj.AddComponent<GameSceneMainPVP>();
				break;
            case 4:
                this.mCurrentLevel = rootObj.AddComponent<GameSceneMainRelay>();
                break;
            case 5:
                this.mCurrentLevel = rootObj.AddComponent<GameSceneMainRob>();
                break;
            case 6:
                this.mCurrentLevel = rootObj.AddComponent<GameSceneMainTeam>();
                break;
            case 8:
                this.mCurrentLevel = rootObj.AddComponent<GameSceneMainGreat>();
                break;
            case 3:
                switch (pSender.SubType)
                {
                    case 13:
                        this.mCurrentLevel = rootObj.AddComponent<GameSceneMainClassicsPursue>();
                        break;
                    default:
                        this.mCurrentLevel = rootObj.AddComponent<GameSceneMainClassics>();
                        break;
                }
                break;
            case 11:
                switch (pSender.SubType)
                {
                    case 19:
                        this.mCurrentLevel = rootObj.AddComponent<GameSceneMainMadManPursue>();
                        break;
                    default:
                        this.mCurrentLevel = rootObj.AddComponent<GameSceneMainGame>();
                        break;
                }
                break;
			default:
				this.mCurrentLevel = rootObj.AddComponent<GameSceneMainGame>();
				break;
			}
		}
		GameObjectTool.AttachToFatherWithRestore(rootObj, this.gameObject);
		this.mCurrentLevel.name = pSender.MapPrefab;
		this.mCurrentLevel.m_ID = pSender.ID;
		this.mCurrentLevel.m_MainType = pSender.MainType;
		this.mCurrentLevel.m_SubType = pSender.SubType;
		// The mesh copy is loaded with the in-resources flag false on iPhone and Android and true
		// elsewhere, then kept inactive.
		GameObject temp = GameObjectAttachToRoot("SceneStuff/" + pSender.MapPrefab+ "_Mesh", Application.platform==RuntimePlatform.IPhonePlayer||Application.platform==RuntimePlatform.Android? false:true, rootObj, "Track");  
		if (temp != null)
		{
			temp.SetActive(false);
		}
		GameObject tempMap =GameObjectAttachToRoot("SceneStuff/" + pSender.MapPrefab+ "_SmallMap", true, rootObj,"SmallMap");
        yield return new WaitForSeconds(0.1f);
		// The level starts only after it is parented, named, typed and has its extra children; the
		// lock is released after it.
		this.mCurrentLevel.InitSceneStart(pSender);
        IsLock = false;
	}
	
	/// <summary>
	/// Loads vPath and instantiates it under vRoot, named vHintStr plus "(Create)"; returns null
	/// and creates nothing when the load yields null.
	/// </summary>
	GameObject GameObjectAttachToRoot(string vPath, bool vInResources, GameObject vRoot,string vHintStr = "")
	{
		GameObject pOriginObj = ResourcesManager.Singleton().LoadGameSceneObj(vPath, vInResources);
		if (pOriginObj != null)
		{
			GameObject pCreateObj =(GameObject)Instantiate(pOriginObj);
			pCreateObj.name = vHintStr+"(Create)";
			GameObjectTool.AttachToFatherWithRestore(pCreateObj, vRoot);
			return pCreateObj;
		}		
		return null;
	}


	/// <summary>
	/// Stopping coroutines aborts any WaitCreateLevel in progress, which is why the lock is reset
	/// here; the level uses the deferred Destroy.
	/// </summary>
	object OnHandleChangleUser(object arg)
	{
        IsLock = false;
		this.StopAllCoroutines();
		if (mCurrentLevel != null)
		{
            Destroy(mCurrentLevel.gameObject);
			mCurrentLevel = null;
		}
		
		string pCurrentScene = GamePlatformManager.Singleton().GetCurrentLoginUI();
		// If the login UI is already open it is shown again with arg at once; otherwise music and
		// all UI are cleared and the login follows the countdown.
		if (UIManager.Singleton().GetCurrentUIWithName(pCurrentScene) == null)
		{
            LogManager.Log("shut down music");
            SoundManager.Singleton().StopAll();
			SendEvent(UIEvent.EVENT_UI_DESTROY_ALL_UI,null);
		}
		else
		{
			this.ShowLogin(arg);
			return null;
		}
		
		SendEvent(UIEvent.EVENT_UI_SHOW_LOADING_TRANSPARENT,null);
		mIsStartDelay = true;
		mStartDelayTime = 1.2f;
		mStartDelayArg = arg;
        GlobalConst.isFirstEnter = true;
		return null;
	}
	
	/// <summary>
	/// Countdown state set by the change-user handler and consumed by Update.
	/// </summary>
	bool mIsStartDelay;
	float mStartDelayTime;
	object mStartDelayArg;
	void Update()
	{
		if (mIsStartDelay)
		{
			// Subtracts a fixed 0.016 per frame instead of the frame time, so 1.2 lasts about 75
			// frames at any frame rate.
			mStartDelayTime -= 0.016f;
			if (mStartDelayTime < 0)
			{
				mIsStartDelay = false;
				this.DelayShowLogin();
			}
		}
	}
	
	void DelayShowLogin()
	{
		SendEvent(UIEvent.EVENT_UI_HIDE_LOADING_TRANSPARENT, -1f);
		ShowLogin(mStartDelayArg);
        // Time scale is put back to normal speed when the delayed login appears.
        Time.timeScale = 1.0f;
	}
	
	/// <summary>
	/// Called both at once and after the countdown; the login UI name comes from the platform
	/// manager.
	/// </summary>
	void ShowLogin(object arg)
	{
        SendEvent(UIEvent.EVENT_UI_SHOW_UI, new ShowUIInfo(GamePlatformManager.Singleton().GetCurrentLoginUI(), arg));
        Debug.Log("Show PP Helper");
	}

}
