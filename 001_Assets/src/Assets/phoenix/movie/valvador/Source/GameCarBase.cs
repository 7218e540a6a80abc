/*
 * Shared base for race cars. It caches components on Awake, builds the visible body on demand, and
 * drives wheels, brake lines and the overtake cooldown. InitCarMesh loads a random body, swaps in
 * an optional paint material and adds a disabled Animator for the destroy clip. It also fills the
 * wheel list in front-left, front-right, rear-left, rear-right order, and the wheel helpers index
 * that list by position. UpdateCar is the per-frame hook, and here it only counts down the
 * overtake cooldown. Day and night events are subscribed only while the object is enabled.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameCarBase : Controller
{
    [HideInInspector]
    public Transform m_CarMesh;
    public Renderer[] m_CarRender;
    public RuntimeAnimatorController mDestroyClip;
    public ECarType m_CarType;

    [HideInInspector]
    public Transform m_CarMesh_Lean;
    [HideInInspector]
    public Transform m_CarMeshRotate;

    [HideInInspector]
    public bool m_IsOver = false;

    [HideInInspector]
    public bool mIsControlByAI = false;
    [HideInInspector]
    public bool mIsControlRotateByAI = false;
    /// <summary>
    /// Static, so every car shares the same overtake cooldown length.
    /// </summary>
    public static float mOverTakedTimerMax = 30.0f;

    /// <summary>
    /// Indices 0 and 1 are the front wheels and 2 and 3 the rear, in the order InitCarMesh adds
    /// them.
    /// </summary>
    [HideInInspector]
    public List<GameCarWheel> m_WheelList = new List<GameCarWheel>();

    protected bool mIsFullSpeed = false;

    protected Rigidbody mRigidBody;
    protected EffectCarNo2 mNo2Effect;
    protected EffectCarFast mFastEffect;
    protected EffectCarCollide mColliderEffect;
    protected EffectCarDestroy mDestroyEffect;
    protected EffectCarDestroy mHurtEffect;
    protected EffectCarProps mPropsEffect;
    protected Animator mAnimator;
    protected GameCarAudio mAudio;
    protected Collider mMeshTrigger;
    [HideInInspector]
    public List<GameObject> m_BackLightList = new List<GameObject>();
    [HideInInspector]
    public List<GameObject> m_BreakLineList = new List<GameObject>();
    protected Transform mCurrentTransform;
    protected GameObject mCurrentGameObject;
    protected UIMainGame_Rank m_UIRank;

    protected Transform mAlarmMesh;
    /// <summary>
    /// Starts true and Awake sets it true again, so the car stays stopped until SetIsStop(false) is
    /// called.
    /// </summary>
    [HideInInspector]
    public bool m_IsStop = true;

    protected EGameCarNetType mCarNetType = EGameCarNetType.None;

    protected bool mIsStartGame = false;

    /// <summary>
    /// Gated in Start: it stays true only if it was already true and CONFIGURE_VOICE_ENABLE reads
    /// 1, with 1 passed as the default.
    /// </summary>
    protected bool mIsPlayGrilEffect = true;
    public GameCarParameter mParameter = new GameCarParameter();
    [HideInInspector]
    public Transform CameraPos;

    protected EGameMainType mMainType;
    protected EGameRuleType mSubType;
    protected bool mIsTouchWithOther = false;

    protected EffectCarPlant mCarPlant;
    protected bool IsCouldOverTake = true;
    /// <summary>
    /// Caches this object's components in fields for later use. Any that are missing stay null, and
    /// Start checks the audio and nitro effect for that.
    /// </summary>
    protected virtual void Awake()
    {
        CameraPos = OtherTool.GetChildWithName("Tmp", transform);
        mCurrentGameObject = gameObject;
        mCurrentTransform = mCurrentGameObject.transform;
        mAudio = gameObject.GetComponent<GameCarAudio>();
        mRigidBody = gameObject.rigidbody;
        mNo2Effect = gameObject.GetComponent<EffectCarNo2>();
        mFastEffect = gameObject.GetComponent<EffectCarFast>();
        mColliderEffect = gameObject.GetComponent<EffectCarCollide>();
        mPropsEffect = gameObject.GetComponent<EffectCarProps>();
        m_UIRank = GetComponentInChildren<UIMainGame_Rank>();
        SetIsStop(true);
    }

    public virtual void Start()
    {
        // The level types keep their defaults when no level is loaded.
        if (GameSceneManager.Singleton().mCurrentLevel != null)
        {
            mMainType = (EGameMainType)GameSceneManager.Singleton().mCurrentLevel.m_MainType;
            mSubType = (EGameRuleType)GameSceneManager.Singleton().mCurrentLevel.m_SubType;
        }
        //音效开关
        mIsPlayGrilEffect = mIsPlayGrilEffect && GlobalValueManager.GetValue("CONFIGURE_VOICE_ENABLE", 1) == 1;
        if (mAudio != null)
            mAudio.mIsPlayGrilEffect = mIsPlayGrilEffect;
        if (mAudio != null)
        {
            mAudio.InitWithCarEngineAudio(mParameter.m_Info.EngineSound);
        }
        if (mNo2Effect != null)
        {
            mNo2Effect.InitWithCatID(mParameter.mCarID, GlobalValueManager.GetGlobalQuality(), m_CarType == ECarType.AI);
        }

        // Indexes four wheels directly, so a non-NPC car needs InitCarMesh to have filled the list
        // before Start runs, or the indexing throws.
        if (m_CarType != ECarType.NPC)
        {
            m_WheelList[0].InitRayPoint();
            m_WheelList[1].InitRayPoint();
            m_WheelList[2].InitRayPoint();
            m_WheelList[3].InitRayPoint();
        }
    }

    /// <summary>
    /// Subscribed here and removed in OnDisable with the same handlers, so a disabled car gets no
    /// day or night events.
    /// </summary>
    protected virtual void OnEnable()
    {
        RegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_INIT_DARK, OnHandleInitDark);
        RegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_INIT_DAY, OnHandleInitDay);
    }

    protected virtual void OnDisable()
    {
        UnRegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_INIT_DARK, OnHandleInitDark);
        UnRegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_INIT_DAY, OnHandleInitDay);
    }

    private object OnHandleInitDark(object pSender)
    {
        Transform tmp = m_CarMesh.GetChild(0).FindChild("Shadow");
        if (tmp != null && mParameter.m_Info.BottonLight != "0")
        {
        }
        return null;
    }

    private object OnHandleInitDay(object pSender)
    {
        return null;
    }

    public void SetIsEnableAlarm(bool IsEnable)
    {
        if (mAlarmMesh != null)
        {
            mAlarmMesh.gameObject.SetActive(IsEnable);
        }
    }

    protected virtual void SetNetType(EGameCarNetType TargetType)
    {
        mCarNetType = TargetType;
    }

    /// <summary>
    /// Any type other than None counts as networked, robot included.
    /// </summary>
    protected bool GetIsNetEnable()
    {
        return mCarNetType != EGameCarNetType.None;
    }

    protected bool GetIsRobotEnable()
    {
        return mCarNetType == EGameCarNetType.MainCharacterRobot;
    }

    public virtual void AddGold(int GoldCount)
    {
    }

    public virtual void SetDestroyItem(float AddNo2)
    {
    }

    /// <summary>
    /// CarMeshID must hold at least one entry. The integer Random.Range excludes its upper bound,
    /// so each ID is equally likely, and an empty array makes index 0 out of range.
    /// </summary>
    protected virtual void InitCarMesh(string[] CarMeshID, string ColorIndex = "")
    {
        //Populate the car mesh
        m_CarMesh = (Instantiate(ResourcesManager.Singleton().LoadGameCarObj(CarMeshID[Random.Range(0, CarMeshID.Length)], true)) as GameObject).transform;
        OtherTool.FixTransformParent(transform, m_CarMesh.transform);
        mCarPlant = m_CarMesh.GetComponentInChildren<EffectCarPlant>();
        if (mCarPlant != null)
        {
            // The last flag is true only when no paint colour was given.
            mCarPlant.InitWithConfig(mParameter.m_Info.TypeId, mParameter.m_Data, ColorIndex == string.Empty);
        }

        m_CarMesh.localScale = Vector3.one * 1.1f;
        m_CarMeshRotate = m_CarMesh.GetChild(0);
        m_CarMesh_Lean = OtherTool.GetChildWithName("Car_Mesh", m_CarMesh);
        m_CarRender = m_CarMesh.GetComponentsInChildren<MeshRenderer>();
        List<Renderer> tmpList = new List<Renderer>();
        for (int i = 0; i < m_CarRender.Length; ++i)
        {
            tmpList.Add(m_CarRender[i]);
        }
        // Walks backwards so RemoveAt doesn't shift unvisited items. Renderers whose name contains
        // Tattoo are dropped from m_CarRender.
        for (int i = tmpList.Count - 1; i >= 0; --i)
        {
            if (tmpList[i].name.Contains("Tattoo"))
            {
                tmpList.RemoveAt(i);
            }
        }
        m_CarRender = tmpList.ToArray();

        //Populate the car material
        if (ColorIndex != string.Empty)
        {
            Material material = ResourcesManager.Singleton().LoadCarMaterial(ColorIndex);
            if (material != null)
            {
                Renderer mat = OtherTool.GetChildWithName("Car_Mesh", m_CarMesh.transform).GetComponentInChildren<MeshFilter>().renderer;
                // sharedMaterials returns a copy of the array, so slot 0 is changed on the copy
                // and the whole array is written back.
                Material[] tmp = mat.sharedMaterials;
                tmp[0] = material;
                mat.sharedMaterials = tmp;
            }
        }

        //Populate the car physic object
        mMeshTrigger = m_CarMeshRotate.GetComponentInChildren<Collider>();

        //add destroy ani
        mAnimator = m_CarMeshRotate.gameObject.AddComponent<Animator>();
        mAnimator.runtimeAnimatorController = mDestroyClip;
        mAnimator.applyRootMotion = false;
        // Left disabled so the destroy clip doesn't play until SetBreak enables it.
        mAnimator.enabled = false;

        //Add wheel
        m_WheelList.Add(OtherTool.GetChildWithName("WheelRotateFL", m_CarMeshRotate).gameObject.AddComponent<GameCarWheel>());
        m_WheelList.Add(OtherTool.GetChildWithName("WheelRotateFR", m_CarMeshRotate).gameObject.AddComponent<GameCarWheel>());
        m_WheelList.Add(OtherTool.GetChildWithName("WheelRotateRL", m_CarMeshRotate).gameObject.AddComponent<GameCarWheel>());
        m_WheelList.Add(OtherTool.GetChildWithName("WheelRotateRR", m_CarMeshRotate).gameObject.AddComponent<GameCarWheel>());
    }

    private bool IsShowBreakEffect = false;

    protected void SetBreakEffectDensity(float Density)
    {
    }

    /// <summary>
    /// Only the first call after EndBreakEffect turns the brake lines on; repeated calls return
    /// early.
    /// </summary>
    public void StartBreakEffect(float BreakFactor)
    {
        if (IsShowBreakEffect)
        {
            return;
        }

        IsShowBreakEffect = true;
        for(int i =0; i< m_BreakLineList.Count; ++i)
        {
            m_BreakLineList[i].SetActive(true);
        }
    }

    public void EndBreakEffect()
    {
        if (!IsShowBreakEffect)
        {
            return;
        }

        IsShowBreakEffect = false;
        
        for(int i =0; i< m_BreakLineList.Count; ++i)
            m_BreakLineList[i].SetActive(false);
    }

    public void SetIsStop(bool IsStop)
    {
        m_IsStop = IsStop;
    }

    public virtual void SetIsOver(bool IsOver)
    {
        m_IsOver = IsOver;
    }

    public bool GetIsStop()
    {
        return m_IsStop;
    }

    protected void SetFrontWheelRotate(float Angle)
    {
        // Returns early when there are fewer than two wheels. The other wheel helpers have no such
        // check and need four.
        if (m_WheelList.Count < 2)
        {
            return;
        }
        m_WheelList[0].SetWheelRotate(Angle);
        m_WheelList[1].SetWheelRotate(Angle);
    }

    protected void SetWheelMove(float Move)
    {
        // Left wheels get the negated value and all are scaled by 1.2, so Move 10 gives -12 on the
        // left and 12 on the right.
        m_WheelList[0].SetWheelMove(-Move * 1.2f);
        m_WheelList[1].SetWheelMove(Move * 1.2f);
        m_WheelList[2].SetWheelMove(-Move * 1.2f);
        m_WheelList[3].SetWheelMove(Move * 1.2f);
    }

    protected void SetSkidMarks(float Intensity, Vector3 BreakEffectForward)
    {
        // Only the rear wheels draw skid marks.
        m_WheelList[2].SetSkidMarks(Intensity, BreakEffectForward);
        m_WheelList[3].SetSkidMarks(Intensity, BreakEffectForward);
    }

    protected void ClearSkidMarks()
    {
        m_WheelList[2].ClearSkildMarks();
        m_WheelList[3].ClearSkildMarks();
    }

    protected virtual void OnDrawGizmos()
    {
    }

    protected virtual void UpdateCar(float DeltaTime)
    {
        UpdateOverTakedTimer(DeltaTime);
    }

    public virtual bool GetIsCouldOverTake()
    {
        return IsCouldOverTake;
    }

    protected float mOverTakedTimer;

    /// <summary>
    /// Sends the reward as both an event and a hint, then blocks further overtakes of this car for
    /// mOverTakedTimerMax seconds.
    /// </summary>
    public virtual void SetOverTaked(Vector3 TargetPos, float TargetSpeed)
    {
        SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_ADD_OVERTAKED_NO2, mParameter.m_Info.Overtake_Reward);
        SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_SHOW_HINT, GetShowStruct(EGameHintType.Common_9, (int)mParameter.m_Info.Overtake_Reward));
        IsCouldOverTake = false;

        mOverTakedTimer = mOverTakedTimerMax;
    }

    protected void UpdateOverTakedTimer(float DeltaTime)
    {
        if (IsCouldOverTake)
        {
            return;
        }

        mOverTakedTimer -= DeltaTime;

        // The test is strictly below zero, so with the 30-second default overtaking reopens on the
        // first update after 30 seconds have passed.
        if (mOverTakedTimer < 0.0f)
        {
            IsCouldOverTake = true;
        }
    }

    private StructShowGameHint TmpSaveHintStruct = null;
    /// <summary>
    /// Returns one cached instance made on first use. Every call overwrites its fields, so a
    /// receiver that keeps the reference sees later values.
    /// </summary>
    protected StructShowGameHint GetShowStruct(EGameHintType TargetType, object Values = null, int HintState = 0, object SubValues = null)
    {
        if (TmpSaveHintStruct == null)
        {
            TmpSaveHintStruct = new StructShowGameHint();
        }
        TmpSaveHintStruct.m_HintState = HintState;
        TmpSaveHintStruct.m_HintType = TargetType;
        TmpSaveHintStruct.m_Value = Values;
        TmpSaveHintStruct.m_SubValue = SubValues;
        return TmpSaveHintStruct;
    }
}
