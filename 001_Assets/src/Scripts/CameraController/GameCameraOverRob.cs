/*
 * Frames the robber car at game over. The init-rob event caches a GameCarAI transform, and on game
 * over in any level of main type 5, LateUpdate keeps this object at OffectPos relative to that car
 * and aimed at it.
 */
using UnityEngine;
using static GameEvent;

public class GameCameraOverRob : Controller
{
    private bool IsLookAt;
    
    public Vector3 OffectPos;
    
    private Transform mCacheLookTarget;

    void OnEnable()
    {
        RegistListen(GameEvent.FightingEvent.EVENT_FIGHT_INIT_ROB, new RegistFunction(OnListenInitRob));
        RegistListen(GameEvent.FightingEvent.EVENT_FIGHT_GAME_OVER, new RegistFunction(OnHandleListenGameEnd));
    }
    
    void OnDisable()
    {
        UnRegistListen(GameEvent.FightingEvent.EVENT_FIGHT_INIT_ROB, new RegistFunction(OnListenInitRob));
        UnRegistListen(GameEvent.FightingEvent.EVENT_FIGHT_GAME_OVER, new RegistFunction(OnHandleListenGameEnd));
    }
    
    private object OnListenInitRob(object pSender)
    {
        mCacheLookTarget = ((GameCarAI)pSender).transform;
        return null;
    }
    
    private object OnHandleListenGameEnd(object pSender)
    {
        // Any sub type of main type 5 qualifies, and pSender is not read.
        if (GameSceneManager.Singleton().mCurrentLevel.m_MainType != 5)
            return null;
        IsLookAt = true;
        OtherTool.FixTransformParent(mCacheLookTarget, transform);
        return null;
    }
    
    private float m_OverTimer;
    
    void LateUpdate(){
        if(!IsLookAt)
            return;
        // TransformPoint applies the car's position, rotation and scale, so the offset turns with
        // the car each frame.
        transform.position = mCacheLookTarget.TransformPoint(OffectPos);
        transform.LookAt(mCacheLookTarget);
        if(m_OverTimer < -0.5f)
            return;
        m_OverTimer += Time.deltaTime;
        if(m_OverTimer > 2f)
        {
            m_OverTimer = -1f;
        }
    }
}
