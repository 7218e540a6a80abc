/*
 * Once the end handler has run for level 3/13, LateUpdate keeps this object at OffectPos in the
 * cached plane's local space and aimed at it. Before that, the handler passes both transforms to
 * OtherTool.FixTransformParent.
 */
using UnityEngine;
using static GameEvent;

public class GameCameraOverPursueTmp : Controller
{
    private bool IsLookAt;

    public Vector3 OffectPos;

    private Transform mCacheLookTarget;

    private object OnListenInitBoss(object pSender)
    {
        mCacheLookTarget = ((GameCarPlane)pSender).transform;
        return null;
    }

    private object OnHandleListenGameEnd(object pSender)
    {
        if (GameSceneManager.Singleton().mCurrentLevel.m_MainType != 3 || GameSceneManager.Singleton().mCurrentLevel.m_SubType != 13)
            return null;
        IsLookAt = true;
        OtherTool.FixTransformParent(mCacheLookTarget, transform);
        return null;
    }
    
    private float m_OverTimer;
    
    void LateUpdate(){
        if(!IsLookAt)
            return;
        transform.position = mCacheLookTarget.TransformPoint(OffectPos);
        transform.LookAt(mCacheLookTarget);
        // m_OverTimer counts up once to 2 seconds and then parks at -1, which this check uses to
        // stop counting.
        if(m_OverTimer < -0.5f)
            return;
        m_OverTimer += Time.deltaTime;
        if(m_OverTimer > 2f)
        {
            m_OverTimer = -1f;
        }
    }
}
