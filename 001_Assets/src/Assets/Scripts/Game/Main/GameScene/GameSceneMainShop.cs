/*
 * Opens the car shop scene at the car port position given in the level info's Parm. A coroutine
 * then finishes scene setup after a 0.15 s delay.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameSceneMainShop : GameSceneBase
{
    public UIShopCarPort m_CarPort;

    private bool IsInitScene = false;

    public GameSceneMainShop()
    {
    }

    protected override void Awake()
    {
        // Replaces base Awake without calling it and only marks the scene as network-connected.
        IsConnectNet = true;
    }

    public override void InitSceneStart(object pSender)
    {
        IsInitScene = true;
        base.InitSceneStart(pSender);

        m_CarPort.InitCarPortWithPos((int)((DataLevelSendInfo)pSender).Parm);

        StartCoroutine(WaitToSceneOver(0.15f));
    }

    public override void InitSceneOver()
    {
        base.InitSceneOver();
    }


    System.Collections.IEnumerator WaitToSceneOver(float WaitTime)
    {
        yield return new WaitForSeconds(WaitTime);
        InitSceneOver();
    }
}
