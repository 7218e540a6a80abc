/*
 * Plays a scripted camera path when a pursuit-type level is lost. The init event caches the
 * player's transform. On game over in level 3/13 or 11/19 with a false pSender, LateUpdate starts
 * moving this object along the iTween path of one mFailedPath entry, aiming it at that entry's
 * LookPos and looping without end.
 */
using UnityEngine;

using static GameEvent;

public class GameCameraOverPursueFailed : Controller {

    public StructCameraFeaturePos[] mFailedPath;

    private int mCurrentStep = 0;

    private bool IsLookAt;
    
    public Vector3 OffectPos;
    
    private Transform mCacheLookTarget;

    public Transform TargetLookAt;
 
    void OnEnable()
    {
        RegistListen(GameEvent.FightingEvent.EVENT_FIGHT_INIT_MAINCHARACTER,new RegistFunction(OnListenInitPlayer));
        RegistListen(GameEvent.FightingEvent.EVENT_FIGHT_GAME_OVER,new RegistFunction(OnHandleListenGameEnd));
    }

    void OnDisable()
    {
        UnRegistListen(GameEvent.FightingEvent.EVENT_FIGHT_INIT_MAINCHARACTER,new RegistFunction(OnListenInitPlayer));
        UnRegistListen(GameEvent.FightingEvent.EVENT_FIGHT_GAME_OVER,new RegistFunction(OnHandleListenGameEnd));
    }
    
    private object OnListenInitPlayer(object pSender)
    {
        mCacheLookTarget = ((GameCarPlayer)pSender).transform;
        return null;
    }   

    private object OnHandleListenGameEnd(object pSender)
    {
        uint tMainType = GameSceneManager.Singleton().mCurrentLevel.m_MainType;
        uint tSubType = GameSceneManager.Singleton().mCurrentLevel.m_SubType;
        if (((tMainType != 3 || tSubType != 13) && (tMainType != 11 || tSubType != 19))
            || (bool)pSender)
            return null;
        IsLookAt = true;
        // mCacheLookTarget is set only by the init event; both it and this transform go to
        // OtherTool.FixTransformParent.
        OtherTool.FixTransformParent(mCacheLookTarget, transform);
        return null;
    }

    private float m_OverTimer;
    
    void LateUpdate(){
        if(!IsLookAt)
            return;
        transform.position = iTween.PointOnPath(mFailedPath[mCurrentStep].CameraPos,mFailedPath[mCurrentStep].WaitTimer);
        transform.LookAt(mFailedPath[mCurrentStep].LookPos);
        // WaitTimer is the path fraction. Adding RealTime.deltaTime divided by WaitTime makes one
        // pass last WaitTime seconds; for example, a WaitTime of 3 at 0.02 s per frame adds about
        // 0.0067 per frame. mCurrentStep is never changed here, so the first entry is the one
        // played.
        mFailedPath[mCurrentStep].WaitTimer += RealTime.deltaTime/mFailedPath[mCurrentStep].WaitTime;
        if(mFailedPath[mCurrentStep].WaitTimer > 0.99f)
        {
            mFailedPath[mCurrentStep].WaitTimer = 0;
        }
        if(m_OverTimer < -0.5f)
            return;
        m_OverTimer += Time.deltaTime;
        if(m_OverTimer > 2f)
        {
            m_OverTimer = -1f;
        }
    }
    
    void OnDrawGizmos(){
        if(TargetLookAt != null)
            transform.LookAt(TargetLookAt);
        for(int i = 0 ; i < mFailedPath.Length ; i ++)
            iTween.DrawPath(mFailedPath[i].CameraPos);
	}
}
