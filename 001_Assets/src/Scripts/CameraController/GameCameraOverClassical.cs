/*
 * Moves a camera rig at the end of a fight, depending on the current level's type. Start caches
 * this transform and Camera.main, and the init and switch events record the current player car. On
 * game over in level 3/10 the rig is detached, placed at an offset from the player and kept aimed
 * at it for about two seconds in FixedUpdate. On game end it is snapped to m_EndCameraPos,
 * parented to the player and then eased toward that point each physics step.
 */
using UnityEngine;
using static GameEvent;

public class GameCameraOverClassical : Controller
{
    public Vector3 m_GameOverOffectPos;
    
    public Transform m_EndCameraPos;
    
    public Transform m_EndCameraLook;
    
    private bool m_IsActive;
    
    private bool m_IsResume;
    
    private Transform m_CurrentTransform;
    
    private Transform m_CurrentParent;
    
    private GameCarPlayer m_CurrentPlayer;
    
    private Camera m_CacheMainCamera;
    
    private Vector3 m_TargetPos;
    
    void Start()
    {
        m_CurrentTransform = transform;
        m_CacheMainCamera = Camera.main;
    }
    
    void OnEnable()
    {
        RegistListen(GameEvent.FightingEvent.EVENT_FIGHT_INIT_MAINCHARACTER, new RegistFunction(OnListenInitMainCharacter));
        RegistListen(GameEvent.FightingEvent.EVENT_FIGHT_SWITCH_MAINACHARACTER, new RegistFunction(OnListenInitMainCharacter));
        RegistListen(FightingEvent.EVENT_FIGHT_GAME_OVER,new RegistFunction(OnHandleListenGameOver));
        RegistListen(FightingEvent.EVENT_FIGHT_GAME_END,new RegistFunction(OnHandleListenGameEnd));
    }
    
    void OnDisable()
    {
        UnRegistListen(GameEvent.FightingEvent.EVENT_FIGHT_INIT_MAINCHARACTER, new RegistFunction(OnListenInitMainCharacter));
        UnRegistListen(GameEvent.FightingEvent.EVENT_FIGHT_SWITCH_MAINACHARACTER, new RegistFunction(OnListenInitMainCharacter));
        UnRegistListen(FightingEvent.EVENT_FIGHT_GAME_OVER,new RegistFunction(OnHandleListenGameOver));
        UnRegistListen(FightingEvent.EVENT_FIGHT_GAME_END,new RegistFunction(OnHandleListenGameEnd));
    }
    
    private object OnListenInitMainCharacter(object pSender)
    {
        m_CurrentPlayer = (GameCarPlayer)pSender;
        m_CurrentParent = ((GameCarPlayer)pSender).CameraPos;
        return null;
    }
    
    private object OnHandleListenGameEnd(object pSender)
    {
        // Continues only for main type 3 with sub type 10, or for main type 7 when pSender is
        // false. pSender is cast to bool only in the type 7 case.
        if ((GameSceneManager.Singleton().mCurrentLevel.m_MainType != 3
             ||GameSceneManager.Singleton().mCurrentLevel.m_SubType != 10)
            && (GameSceneManager.Singleton().mCurrentLevel.m_MainType != 7 || (bool)pSender))
            return null;
        // Clearing Target ends the game-over look-at, so FixedUpdate runs only the follow branch.
        Target = null;
        mIsFollow = true;
        m_CurrentTransform.position = m_EndCameraPos.position;
        m_CurrentTransform.parent = m_CurrentPlayer.transform;
        return null;
    }
    
    private void WaitGameEnd()
    {
        m_CacheMainCamera.enabled = false;
    }
    /// <summary>
    /// Seconds of look-at left after game over. FixedUpdate counts it down, and nothing in this
    /// class refills it.
    /// </summary>
    private float mTimer = 2f;
    private bool mIsFollow;
    private Transform Target;
    private object OnHandleListenGameOver(object pSender)
    {
        if (GameSceneManager.Singleton().mCurrentLevel.m_MainType != 3
            || GameSceneManager.Singleton().mCurrentLevel.m_SubType != 10)
            return null;
        Transform tTransform = ((GameSceneMainGame)GameSceneManager.Singleton().mCurrentLevel).m_GameCarPlayer.transform;
        transform.parent = GameSceneManager.Singleton().mCurrentLevel.transform;
        // The offset is in the player's local space, so it turns with the car.
        transform.position = tTransform.TransformPoint(m_GameOverOffectPos);
        transform.LookAt(tTransform);
        Target = tTransform;
        
        return null;
    }

    void FixedUpdate()
    {
        if (Target != null)
        {
            if (mTimer >= 0f)
            {
                transform.LookAt(Target);
            }
            else
            {
                Target = null;
            }
            mTimer -= Time.fixedDeltaTime;
        }
        if (mIsFollow)
        {
            // Inside FixedUpdate, Time.deltaTime equals the fixed step, so at 0.02 s each step
            // covers 8 percent of the remaining gap.
            m_CurrentTransform.position = Vector3.Lerp(m_CurrentTransform.position, m_EndCameraPos.position, Time.deltaTime * 4f);
            m_CurrentTransform.eulerAngles = m_EndCameraPos.eulerAngles;
        }
    }
}
