/*
 * Shared base for collectible props, plus the StructPropsSendInfo payload they send. Awake caches
 * the first child mesh, its local position and scale, and all child renderers. The level-init
 * event hides the prop and the game-start event shows it. Each Update culls renderers by camera
 * distance and, after ActiveProps, pulls the mesh toward the target while shrinking it. It then
 * restores the mesh and, if m_IsDestroyWithActive is set, reports to its GamePropsRefresh and
 * returns itself to GamePropsManager.
 */
using UnityEngine;
/// <summary>
/// Each prop reuses one instance as m_CacheSendInfo, so every send carries the same object with its
/// fields overwritten.
/// </summary>
public class StructPropsSendInfo
{
	public GameObject m_Target;
	public EPropsType m_PropsType;
	public System.Object pSender;

    public System.Object pSubSender;
    public System.Object pSubSender1;
}
/* 

	道具类型的基类,Mono类脚本 

*/
public class GamePropsBase : Controller
{
	[HideInInspector]
	public GamePropsRefresh m_Father;

    public bool m_IsDestroyWithActive = false;


    protected Vector3 m_OriginPos;
    protected bool m_IsActive = true;
    [HideInInspector]
    public EPropsType m_PropsType;
    [HideInInspector]
    public bool m_IsUse = false;



    protected bool m_IsAction;
    private float m_MoveTimer;

    protected Transform m_Target;
    protected Transform m_CurrentMoveMesh;

    protected StructPropsSendInfo m_CacheSendInfo = new StructPropsSendInfo();

    private Vector3 m_OriginScale;

    /// <summary>
    /// Squared distance: 144 ends the pickup animation within 12 units of the target.
    /// </summary>
    protected float m_ActionDestroyDistance = 12f * 12f;

    //性能隐藏相关
    private Transform m_CacheMainCamera;
    public int m_PropsID;
    /// <summary>
    /// Squared camera distances: renderers turn on below 500000 (about 707 units) and off above
    /// 510000 (about 714), a gap that stops flicker at the border.
    /// </summary>
    public int m_ShowDistance = 500000;
    public int m_HideDistance = 510000;
    private Renderer[] m_CurrentShowMesh;

    public ParticleSystem m_ParticalEffect;
    protected Transform gv;


    protected virtual void Awake()
    {
        
        // Requires a MeshFilter in the children; its transform is what moves and shrinks during
        // the pickup animation.
        m_CurrentMoveMesh = gameObject.GetComponentInChildren<MeshFilter>().transform;
        m_OriginScale = m_CurrentMoveMesh.localScale;
        m_OriginPos = m_CurrentMoveMesh.localPosition;
        m_CurrentShowMesh = gameObject.GetComponentsInChildren<MeshRenderer>();
        gv = base.transform;
        // With global quality below 2 the particle effect is switched off entirely.
        if(null != m_ParticalEffect && GlobalValueManager.GetGlobalQuality() < 2)
        {
            m_ParticalEffect.gameObject.SetActive(false);
        }


    }

	public virtual void ActiveProps(Transform Target)
    {
        m_IsActive = false;
        m_IsAction = true;
        m_Target = Target;
        m_MoveTimer = 0f;
        
    }
    

    protected virtual void OnEnable()
    {
        RegistListen(GameEvent.FightingEvent.EVENT_FIGHT_INIT_LEVEL_FINISH, OnListenInitLevelFinish);
        RegistListen(GameEvent.FightingEvent.EVENT_FIGHT_GAME_START, OnListenStartUI);
        
    }

    protected virtual void OnDisable()
    {
        UnRegistListen(GameEvent.FightingEvent.EVENT_FIGHT_INIT_LEVEL_FINISH, OnListenInitLevelFinish);
        UnRegistListen(GameEvent.FightingEvent.EVENT_FIGHT_GAME_START, OnListenStartUI);
       
    }


    protected virtual object OnListenInitLevelFinish(object pSender)
    {
        if (null != Camera.main)
        {
            m_CacheMainCamera = Camera.main.transform;
        }
        SetHide();

        
        return null;
    }

    protected virtual object OnListenStartUI(object pSender)
    {
        

        SetShow();

        return null;
    }



    public virtual void SetShow()
    {
        if (null != m_CurrentMoveMesh)
        {
            m_CurrentMoveMesh.gameObject.SetActive(true);
           
        }
        m_IsActive = true;
    }

    public virtual void SetHide()
    {
        if (null != m_CurrentMoveMesh)
        {
            m_CurrentMoveMesh.gameObject.SetActive(false);
            
        }
        m_IsActive = false;
    }

	public virtual void InitWithFather(GamePropsRefresh Father)
	{
		m_Father = Father;
	}

    private void UpdateShow()
    {
        // Runs only every 30th frame, only while active, and only if there are renderers to
        // toggle.
        if (!m_IsActive || Time.frameCount % 30 != 0 || m_CurrentShowMesh.Length <= 0)
            return;


        if (null == m_CacheMainCamera && null != Camera.main)
        {
            m_CacheMainCamera = Camera.main.transform;
        }


        if (!IsShowMesh)
        {
            if ((gv.position - m_CacheMainCamera.position).sqrMagnitude < m_ShowDistance)
            {
                SetIsShowMeshRender(true);
            }
        }
        else
        {
            if ((gv.position - m_CacheMainCamera.position).sqrMagnitude > m_HideDistance)
            {
                SetIsShowMeshRender(false);
            }
        }
        
    }

    private bool IsShowMesh = true;
    public void SetIsShowMeshRender(bool IsShow)
    {
        IsShowMesh = IsShow;
        for (int i = 0; i < m_CurrentShowMesh.Length; ++i)
        {
            m_CurrentShowMesh[i].enabled = IsShow;
        }
        if (null != m_ParticalEffect)
        {
            m_ParticalEffect.enableEmission = IsShow;
        }
    }

    protected virtual void Update()
    {
        UpdateShow();
        
        if (!m_IsAction)
            return;

        // Aims 5 units below the target along the mesh's own up axis and 1 unit above it in world
        // space.
        Vector3 TargetWordPosition = m_Target.position - m_CurrentMoveMesh.up * 5f + Vector3.up * 1f;

        //先直线往前靠近，再吸收
		m_CurrentMoveMesh.position = Vector3.Lerp(m_CurrentMoveMesh.position, TargetWordPosition, m_MoveTimer * 6);
		m_CurrentMoveMesh.localScale -= Vector3.one * Time.deltaTime * 10f;
        

        // The lerp factor above is m_MoveTimer*6: 0 on the first frame and 1 after about 0.17 s,
        // while the scale drops by 10 per second.
        m_MoveTimer += Time.deltaTime;

        // Ends within the squared destroy distance or after 0.533 s; the mesh's local position and
        // scale are restored and the prop counts as active again.
        if ((m_CurrentMoveMesh.position - TargetWordPosition).sqrMagnitude < m_ActionDestroyDistance || m_MoveTimer > 0.533f)
        {
            m_CurrentMoveMesh.localPosition = m_OriginPos;
            m_IsActive = true;
            m_IsAction = false;
            m_CurrentMoveMesh.localScale  = m_OriginScale;
			
			DestroyProps();
        }
    }

    protected void DestroyProps()
    {
        // Without m_IsDestroyWithActive the prop stays in place and, having been reset, can be
        // picked up again.
        if (m_IsDestroyWithActive)
        {
            if (null != m_Father)
            {
                

                m_Father.ActiveProps(this);
            }

            GamePropsManager.Singleton().DestroyProps(this);
        }
    }



}
