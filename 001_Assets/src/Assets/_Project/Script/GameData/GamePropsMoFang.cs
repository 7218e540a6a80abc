/*
 * Mystery box prop: a trigger hit picks a reward index from PropsProbability, swaps the box for
 * the matching reward model, and LateUpdate lifts that model above the player car. After 0.3
 * seconds the reward event for that index is sent, and 2 seconds later ActiveProps is called.
 * OnDisable restores the box and hides every reward model. Props must follow the WaitSendEvent
 * switch order: No2, HP, gold, speed, missile, invincible.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;


public class GamePropsMoFang : GamePropsBase {
    public float m_NoValue;
    public int m_GoldValue;
    public int m_SpeedValue;
    public float m_SpeedTime;
    public int m_MissileCount;
    public int m_MissileHp;
    public float m_InvincibleTime;
    public float m_FixValue;

    public GameObject MoFangObject;
    public GameObject[] Props;
    public int[] PropsProbability; 
    protected override void Awake() {
        base.Awake();
        needPlay = false;
        m_PropsType = EPropsType.MoFang;
        height = 1;
    }

    Transform mCurrent;
    int propType;
    bool needPlay;
    float height;
    void LateUpdate()
    {
       
       
        // Height climbs 20 per second plus 1 up to 5, only 1 per second between 5 and 5.7, 15 plus
        // 1 from 5.7 to 12, and resets once above 12. At 60 frames per second it crosses 5 after
        // 12 frames, creeps about 30 frames to 5.7, then takes about 24 frames to pass 12.
        if (needPlay)
        {
            if (height <= 5f)
            {
                height += Time.deltaTime * 20;

            }
            else if (height >= 5.7f && height < 12f)
            {
                height += Time.deltaTime * 15; 
            }
            else if (height > 12f)
            {
                height = 1f;
                needPlay = false;
                Props[propType].SetActive(false);
            }
            // Added on every branch, so after a reset the height shows 1 plus one frame's step.
            height += Time.deltaTime;
         Props[propType].transform.position = mCurrent.position + Vector3.up * height;

        }
       
        
    }
    public void HitTrigger(GamePropsTrigger Target) {
           if (!m_IsActive) {
            return;
        }
        needPlay = true;
        propType = GetTypeWithProbability();

        // Clamped to 0..5 to match the six reward cases; Props needs an entry for every index that
        // can be reached.
        propType = Mathf.Clamp(propType, 0, 5);

        // The reward model follows the player car, not the car that touched the trigger.
        mCurrent = ((GameSceneMainGame)GameSceneManager.Singleton().mCurrentLevel).m_GameCarPlayer.transform;

        MoFangObject.SetActive(false);
        Props[propType].SetActive(true);


        // Only the target is stored now; each Add method fills in the type and value when the
        // delayed event is sent.
        m_CacheSendInfo.m_Target = Target.m_CurrentInfo.gameObject;
       
        StartCoroutine(WaitSendEvent(Target));
    }


    IEnumerator WaitSendEvent(GamePropsTrigger Target)
    {
        yield return new WaitForSeconds(0.3f);
        switch (propType)
        {
            case 0: AddNo2(); break;
            case 1: AddHP(); break;
            case 2: AddGold(); break;
            case 3: AddSpeed(); break;
            case 4: AddMissile(); break;
            case 5: AddInvincible(); break;
            default: AddNo2(); break;
        }
        yield return new WaitForSeconds(2f);
        this.ActiveProps(Target.m_CurrentInfo.gameObject.transform);
    }

    private void AddNo2()
    {
        m_CacheSendInfo.m_PropsType = EPropsType.AddNo2;
        m_CacheSendInfo.pSender = m_NoValue;
        m_CacheSendInfo.pSubSender = this.transform.position;
        SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_CAR_ACTIVE_PROPS, m_CacheSendInfo);
    } 
    private void AddHP()
    {
        m_CacheSendInfo.m_PropsType = EPropsType.Fix;
        m_CacheSendInfo.pSender = m_FixValue;
        m_CacheSendInfo.pSubSender = this.transform.position;
        SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_CAR_ACTIVE_PROPS, m_CacheSendInfo);
    }

    private void AddSpeed()
    {
        switch (m_SpeedValue)
        {
            case 1: m_CacheSendInfo.m_PropsType = EPropsType.SpeedUP_1; break;
            case 2: m_CacheSendInfo.m_PropsType = EPropsType.SpeedUP_2; break;
            case 3: m_CacheSendInfo.m_PropsType = EPropsType.SpeedUP_3; break;
            default:  m_CacheSendInfo.m_PropsType = EPropsType.SpeedUP_1; break;
        }
        m_CacheSendInfo.pSender = m_SpeedValue;
        SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_CAR_ACTIVE_PROPS, m_CacheSendInfo);
    }

    private void AddInvincible()
    {
        m_CacheSendInfo.m_PropsType = EPropsType.NoHurt;
        m_CacheSendInfo.pSender = m_InvincibleTime;
        SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_CAR_ACTIVE_PROPS, m_CacheSendInfo);
    }

    private void AddGold()
    {
        m_CacheSendInfo.m_PropsType = EPropsType.AddGold;
        m_CacheSendInfo.pSender = m_GoldValue;
        SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_CAR_ACTIVE_PROPS, m_CacheSendInfo);
    }

    private void AddMissile()
    {
        
        m_CacheSendInfo.m_PropsType = EPropsType.AddMissile;
        PlayerMissileInfo missileInfo = new PlayerMissileInfo();
        missileInfo.m_damageHp = (uint)m_MissileHp;
        missileInfo.m_missileCount = (uint)m_MissileCount;

        m_CacheSendInfo.pSender = missileInfo;
        // The missile reward goes out on a separate event, with missileInfo as its payload.
        SendEvent(GameEvent.FightingEvent.EVENT_FIGHT_TRIGGER_ATK_MISSILE, missileInfo);
    }

    protected virtual void OnDisable() { 
        MoFangObject.SetActive(true);
        for (int i = 0; i < Props.Length;i++ )
        {
            Props[i].SetActive(false);
        }
    }

    public override void ActiveProps(Transform Target) {
        base.ActiveProps(Target);
    }
   
   
    /// <summary>
    /// 获得随机到的道具的枚举
    /// </summary>
    private int GetTypeWithProbability()
    {
        // The integer Range excludes its upper bound, so the roll is 1 to 99. With weights 30, 20,
        // 50, a roll of 45 passes 30, reaches 50 and picks index 1. If the weights sum to less
        // than the roll, index 0 is returned.
        int getProbability = UnityEngine.Random.Range(1,100);
        int tmpFire = 0;
        for (int i = 0; i < PropsProbability.Length; i++)
        {
            tmpFire += PropsProbability[i];
            if (tmpFire >= getProbability)
            {
                return i;
            }
        }
        return 0;
    }
}
