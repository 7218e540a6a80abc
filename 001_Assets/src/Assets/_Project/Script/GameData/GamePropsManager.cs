/*
 * Pools props per concrete type. GetNewProps reuses an idle instance or instantiates one with a
 * new ID, DestroyProps returns it to the pool, and SetPropsActive finds an instance by ID. The
 * single instance is published in Awake, and after game over or OnDestroy no further props are
 * handed out.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class GamePropsManager : Controller {
    //道具旋转速度
    [HideInInspector]
    public float GlobalRotate = 0;
    public float m_RotateSpeed = 180;
    private static GamePropsManager m_pInterface;
    private List<GamePropsBase> m_PropsList = new List<GamePropsBase>();

    public static GamePropsManager Singleton() {
        return m_pInterface;
    }
    void Awake() {
        m_pInterface = this;
    }

    void OnEnable() {
        RegistListen(GameEvent.FightingEvent.EVENT_FIGHT_GAME_OVER, OnListenGameOver);
    }
    void OnDisable() {
        UnRegistListen(GameEvent.FightingEvent.EVENT_FIGHT_GAME_OVER, OnListenGameOver);
    }
    private bool IsDestroy = false;
    void OnDestroy() {
        IsDestroy = true;
    }
    private object OnListenGameOver(object pSender) {
        // Walks backwards returning every pooled prop; a failure on one entry is logged so the
        // rest are still returned.
        for (int i = m_PropsList.Count - 1; i >= 0; i--) {
            try {
                DestroyProps(m_PropsList[i]);
            }
            catch (Exception ex) {
                LogManager.Log("you are trying to destroy already destroy Target" + ex);
            }
            
        }
        IsDestroy = true;
        return null;
    }
    void Update() {
        // Accumulates without wrapping: at 180 per second it reads 360 after two seconds.
        GlobalRotate += Time.deltaTime * m_RotateSpeed;
    }

    /// <summary>
    /// 获取道具 可以从对象池中获取
    /// </summary>
    public GamePropsBase GetNewProps(GamePropsBase Target) {
        if (IsDestroy) {
            return null;
        }
        for (int i = 0; i < m_PropsList.Count; i++) {
            // Matches the exact runtime type, so a subclass such as GamePropsMissionBoss is pooled
            // apart from GamePropsMissile.
            if (m_PropsList[i].GetType() == Target.GetType() && !m_PropsList[i].m_IsUse) {
                m_PropsList[i].gameObject.SetActive(true);
                m_PropsList[i].m_IsUse = true;
                return m_PropsList[i];
            }
        }
        GamePropsBase NewTranslateRoad = (Instantiate(Target.gameObject) as GameObject).GetComponent<GamePropsBase>();
        NewTranslateRoad.m_IsUse = true;
        // IDs start at 1 and stay unique because entries are never removed from the list.
        NewTranslateRoad.m_PropsID = m_PropsList.Count + 1;
        NewTranslateRoad.transform.parent = transform;
        m_PropsList.Add(NewTranslateRoad);
        return NewTranslateRoad;
    }

    public void DestroyProps(GamePropsBase Target) {
        Target.m_IsUse = false;
        Target.gameObject.SetActive(false);
        Target.gameObject.transform.parent = transform;
    }

    public void SetPropsActive(int ID, Transform TargetTransform) {
        for(int i  = 0; i < m_PropsList.Count; ++i) {
            if(m_PropsList[i].m_PropsID == ID) {
                m_PropsList[i].ActiveProps(TargetTransform);
                return;
            }
        }
    }
}
