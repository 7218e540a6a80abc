/*
 * Launches the player's missiles at the boss along pre-built curved paths and keeps the launcher
 * placed along the scene's centre path next to the player car. The boss-init event supplies the
 * target, and the missile-trigger event calls SetAttack, which spawns pooled missiles, gives each
 * one a path from GetRandomPath and records a distance that Update then applies every frame. The
 * game-over event blocks further attacks. In the editor, setting IsInit rebuilds m_Path from the
 * child hierarchy, and the paths are drawn as gizmos.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PlayerAttackPos : Controller
{
    private GameCarPlayer m_Father;
    private GameCarTank m_Target;
    public GamePropsBase m_MissionPrefab;

    public List<PathSaveNode> m_Path = new List<PathSaveNode>();
    /// <summary>
    /// Working pool for GetRandomPath, copied from m_Path in Start; picks change only this list.
    /// </summary>
    private List<PathSaveNode> m_RandomPath = new List<PathSaveNode>(); 

    private bool m_IsRefreshMove=false;

    /// <summary>
    /// Path returned by the previous pick, kept out of the pool until the next pick puts it back.
    /// </summary>
    private PathSaveNode beforeRandomNode;

    private GameSceneCenterPathManager mCenterPath;
    private bool IsGameOver = false;
    private float MoveDistance = 0;
    public bool IsInit = false;

    protected virtual void OnEnable()
    {
        RegistListen(GameEvent.FightingEvent.EVENT_FIGHT_GAME_OVER, OnListenGameOver);
        RegistListen(GameEvent.FightingEvent.EVENT_FIGHT_INIT_BOSS, OnListenInitBoss);
        RegistListen(GameEvent.FightingEvent.EVENT_FIGHT_TRIGGER_ATK_MISSILE, OnAttackBoss);
    }
    protected virtual void OnDisable()
    {
        UnRegistListen(GameEvent.FightingEvent.EVENT_FIGHT_GAME_OVER, OnListenGameOver);
        UnRegistListen(GameEvent.FightingEvent.EVENT_FIGHT_INIT_BOSS, OnListenInitBoss);
        UnRegistListen(GameEvent.FightingEvent.EVENT_FIGHT_TRIGGER_ATK_MISSILE, OnAttackBoss);
    }

    protected object OnListenGameOver(object pSender)
    {
        IsGameOver = true;
        SetGameObjectActive(false);
        return null;
    }

    private object OnListenInitBoss(object pSender)
    {
        m_Target=(GameCarTank)pSender;
        return null;
    }

    private object OnAttackBoss(object pSender)
    {
        if (pSender is PlayerMissileInfo)
        {

            PlayerMissileInfo m_info = (PlayerMissileInfo)pSender;
            SetAttack(m_info);
        }
        return null;
    }
	protected virtual void Start () 
    {
        // GetRange over the whole list gives a separate list holding the same nodes, so removals
        // here leave m_Path intact.
        m_RandomPath = m_Path.GetRange(0, m_Path.Count);

        m_Father = transform.parent.GetComponent<GameCarPlayer>();

        mCenterPath = GameSceneCenterPathManager.Singleton();

        SetGameObjectActive(false);
	}

    void SetGameObjectActive(bool IsActive)
    {
    }
    /// <summary>
    /// Requires m_Target to be set by the boss-init event first; each missile aims at a random
    /// point of the boss's BossAttackPoint child.
    /// </summary>
    public virtual void SetAttack(PlayerMissileInfo info)
    {
        if (IsGameOver)
        {
            return;
        }
        m_IsRefreshMove = true;

        for (int i = 0; i < info.m_missileCount; ++i)
        {
         GamePropsMissile obj   = GamePropsManager.Singleton().GetNewProps(m_MissionPrefab) as GamePropsMissile;
         if (obj == null)
         {
             // An empty pool ends the launch early, which leaves the remaining missiles unspawned
             // and MoveDistance unchanged.
             return;
         }
         PathSaveNode Node = GetRandomPath();
         BossAttackPoint targetPoint = m_Target.transform.GetComponentInChildren<BossAttackPoint>();

         obj.InitWithPos(this, m_Target.gameObject, targetPoint.GetRandomPoint(), Node.Path, Node.ActionTime);

         obj.m_AttackValue = info.m_damageHp;

         OtherTool.FixTransformParentWithOutLayer(this.transform, obj.transform);
        }

        // Stores the player's distance measured on the centre-path segment from the closest node
        // to the next one, which Update reuses while the player moves.
        MoveDistance = mCenterPath.GetDistanceWithIndex(m_Father.mCurrentClosetIndex, m_Father.mCurrentClosetIndex + 1, m_Father.transform.position);
    }

    protected virtual void Update()
    {
        if (Input.GetKeyDown(KeyCode.S))
        {
            LogManager.Log("Shoot" + gameObject.GetHashCode());
            

        }

        if (!m_IsRefreshMove)
        {
            return;
        }
        // The centre path manager places the launcher from the player's current segment and the
        // stored distance, and the launcher faces along that segment from index to index + 1.
        transform.position = mCenterPath.GetAroundPosWithDistance(m_Father.mCurrentClosetIndex, m_Father.mCurrentClosetIndex + 1, m_Father.transform.position, MoveDistance, 10);
        transform.forward = mCenterPath.GetNodePosWithIndex(m_Father.mCurrentClosetIndex + 1) - mCenterPath.GetNodePosWithIndex(m_Father.mCurrentClosetIndex);

    }


    /// <summary>
    /// Stops the per-frame placement until the next SetAttack.
    /// </summary>
    public void ActiveAutoMove()
    {
        m_IsRefreshMove = false;
    }

    private void InitPath()
    {
        m_Path.Clear();

        for (int i = 0; i < transform.childCount; ++i)
        {
            m_Path.Add(new PathSaveNode());
            // Outer paths take longer: with 5 children, child 0 gets 2.5 × 0.1 + 0.95 = 1.2, child
            // 2 gets 1.0 and child 4 gets 1.1.
            m_Path[m_Path.Count - 1].ActionTime = Mathf.Abs((float)i - (float)transform.childCount / 2f)*0.1f+.95f;

            for (int j = 0; j < transform.GetChild(i).childCount; ++j)
            {
                m_Path[m_Path.Count-1].Path.Add(transform.GetChild(i).GetChild(j));
            }
        }
    }

    protected PathSaveNode GetRandomPath()
    {
        int count = m_RandomPath.Count;
        // The integer Random.Range excludes its upper bound, so only indices 0 to count-2 are
        // picked. With the pool A,B,C,D, picking B leaves A,C,D. If the next pick is A, that
        // leaves C,D, and B goes back at the end, where the following pick cannot choose it.
        PathSaveNode randomNode = m_RandomPath[UnityEngine.Random.Range(0, count - 1)];
        m_RandomPath.Remove(randomNode);

        if (beforeRandomNode != null)
        {
            if (m_RandomPath.IndexOf(beforeRandomNode) == -1)
            {
                m_RandomPath.Add(beforeRandomNode);

            }
        }
        
        beforeRandomNode = randomNode;
        return randomNode;
    }

    public void OnDrawGizmos()
    {
        // Ticking IsInit in the inspector rebuilds m_Path once from the children and clears the
        // flag.
        if (IsInit)
        {
            IsInit = false;
            InitPath();
        }

        for (int i = 0; i < m_Path.Count;++i )
        {
            if (m_Path[i]!=null)
            {
                if(m_Path[i].Path.Count>1)
                {
                    iTween.DrawPath(m_Path[i].Path.ToArray());
                }
            }
        }
    }

    private void OnGUI()
    {
    }
}
