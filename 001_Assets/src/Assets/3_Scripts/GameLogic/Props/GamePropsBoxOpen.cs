/*
 * A gold coin thrown out of an opened box. PlayBoxOpen builds a three-point arc from the spawn
 * point to a center-path node ahead, chosen by car speed and the coin's index. Update moves the
 * coin along the arc with iTween, then makes it collectible and starts a 10 s timer that returns
 * it to GamePropsManager. Picking it up cancels that timer and sends a gold event with m_AddValue.
 */
using UnityEngine;
using System.Collections;

using System.Collections.Generic;

public class GamePropsBoxOpen : GamePropsBase
{
    public int m_AddValue;
    private List<Vector3> mPath = new List<Vector3>();
    private float MovePercent;
    private float MoveTime;
    private bool needMove;
    private bool playEffect;

    protected override void Awake()
    {

        base.Awake();
        m_PropsType = EPropsType.AddGold;
        // Squared 49, so the pickup animation ends within 7 units.
        m_ActionDestroyDistance = 7 * 7;

    }

    public void SetCanTrigger(bool can)
    {
        m_IsActive = can;
    }

    public void HitTrigger(GamePropsTrigger Target)
    {
        if (!m_IsActive)
            return;
        // Cancels the 10 s clean-up; stopping by string works because Update starts it by name.
        StopCoroutine("WaitClearGold");
        ActiveProps(Target.m_CurrentInfo.gameObject.transform);
        
        
        m_CacheSendInfo.m_Target = Target.m_CurrentInfo.gameObject;
        m_CacheSendInfo.m_PropsType = EPropsType.AddGold;
        m_CacheSendInfo.pSender = m_AddValue;
        
        
        
        SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_CAR_ACTIVE_PROPS, m_CacheSendInfo);

        
    }


    public void PlayBoxOpen(float speed, float count, int index, int pathIndex, float centerDis)
    {
        // E.g. speed 100 gives (int)6 + 6 = 12 nodes ahead, before the coin's index is added.
        var judgeSpeed = (int)(speed * 0.06f) + 6;
        //单侧
        var nextPathIndex = pathIndex + judgeSpeed + index;
        //分区
        int oneThird = (int)count / 3;
        // Coins are split into thirds by index. With count 9, indexes 3-5 go 5 nodes further and
        // halve the lateral offset (10 if it was 0), and 6-8 go 10 further at offset 0 (-10 if it
        // was 0). With count below 3, oneThird is 0 and every coin falls into the last group.
        if (index >= oneThird && index < oneThird * 2)
        {
            if (centerDis == 0){
                centerDis = 10;
            } else {
                centerDis = centerDis / 2;
            }
            nextPathIndex += 5;
        } else if (index >= oneThird * 2) {
            if (centerDis == 0) {
                centerDis = -10;
            } else {
                centerDis = 0;
            }
            nextPathIndex += 10;
        }
        
        var endPos = GameSceneCenterPathManager.Singleton().GetNodePosWithIndex(nextPathIndex);
        endPos = GameSceneCenterPathManager.Singleton().GetAroundPosWithDistance(nextPathIndex, nextPathIndex + 1, endPos, centerDis, 10);

        mPath.Add(transform.position);
        //middlePoint
        mPath.Add((transform.position + endPos) * 0.5f + Vector3.up * 18);
        mPath.Add(endPos);
        // E.g. speed 200: 200*2.1+200 = 620, times 0.00003 = 0.0186. Index 0 gives 0.0386, clamped
        // to 0.038, about 27 frames to land, since MovePercent advances once per frame.
        speed = Mathf.Clamp(speed, 160, 500) * 2.1f + 200;
        speed = speed * 0.00003f;
        MoveTime = 0.02f + speed + -index * 0.0004f;
        MoveTime = Mathf.Clamp(MoveTime, 0.02f, 0.038f);
        MovePercent = 0f;
        needMove = true;
        // Only the coin with index 1 plays the landing sound, so a box makes at most one.
        playEffect = index == 1 ? true : false;
    }

    protected override void Update()
    {
        base.Update();
        if (needMove)
        {
            transform.position = iTween.PointOnPath(mPath.ToArray(), MovePercent);
            transform.LookAt(iTween.PointOnPath(mPath.ToArray(), MovePercent + 0.01f));
            MovePercent += MoveTime;
            if (MovePercent >= 1)
            {
                MovePercent = 0f;
                MoveTime = 0f;
                needMove = false;
                transform.position = iTween.PointOnPath(mPath.ToArray(), 1);
                transform.rotation = Quaternion.Euler(0, 2, 0);
                mPath.Clear();
                if (playEffect) {
                    SoundManager.Singleton().m_SoundEffect.Play("Props_GoldFall");
                    playEffect = false;
                }
                SetCanTrigger(true);
                StartCoroutine("WaitClearGold");
            }
        }
    }

    IEnumerator WaitClearGold()
    {
        yield return new WaitForSeconds(10.0f);
        GamePropsManager.Singleton().DestroyProps(this);
    }

    public override void ActiveProps(Transform Target)
    {
        base.ActiveProps(Target);

        
        
    }



}
