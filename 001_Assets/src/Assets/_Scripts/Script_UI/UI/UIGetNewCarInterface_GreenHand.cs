/*
 * Tutorial version of the new-car popup. ShowUI only plays the achievement sound and leaves the
 * icon and name widgets untouched. The OK button, wired in Start, opens the green-hand end screen.
 */
using UnityEngine;
using System;

using Object = System.Object;
using Animation = UnityEngine.Animation;
using Math = System.Math; //添加这个声名可以很方便的调用系统的Math类而不需要通过去掉UnityEngine;这样的方式了。

public class UIGetNewCar_GreenHand : UIBase
{
    public GameObject OKButton;
    public UITexture Icon;
    public UILabel nameLabel;
    private CarConfigInfo carConfig;

    void OnEnable()
    {
    }

    void OnDisable()
    {
    }

    // Use this for initialization
    void Start()
    {
        UIEventListener.Get(OKButton.gameObject).onClick = OKButtonOnClick;
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OKButtonOnClick(GameObject pSender)
    {
        // Unlike UIGetNewCar, this popup is not hidden first, and no guide check follows.
        SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, "UIMainGame_GreenHand_Over");
    }

    protected void ShowCar(int index, object vObj)
    {
        LogManager.Log("进入汽车展示！");
        SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, "UIShowCarDetailInterface");
    }

    public override void ShowUI(object pSender)
    {
        SoundManager.Singleton().m_SoundEffect.Play(SoundID.Achievement_Gain);
    }
}
