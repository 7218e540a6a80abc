/*
 * Shows a career map node according to its level data, the player's record for it and whether it
 * is open. It picks one of three panels, toggles child objects found by name, and sets canEntry. A
 * friend who satisfies the level gets a portrait, which the portrait-loaded event refreshes while
 * the component is enabled. For a newly unlocked level, clicks and the parent scroll view are
 * blocked behind a mask until a timed unlock sequence restores them and passes the node position
 * to readyCallBack. For a just-played node, star effects run and the played record is cleared
 * after a delay.
 */
using UnityEngine;
using static GameEvent;
using static zenvodor.protocol.c2ss;
using static zenvodor.protocol.ss2c;
using zenvodor.app.unit;

public class UIShowMapNodeInfo : Controller {
    public GameObject panel_1;   
    public GameObject panel_2;
    public GameObject panel_3;
    public GameObject iconPanel;
    public GameObject showPlayerButton;
    public UITexture  iconTexture;
    public GameObject unlockEffect;
    public AudioClip audioClip_1;
    public AudioClip audioClip_2;
    /// <summary>
    /// Set by ShowCurrentRaceInfo and UnlockReady; SetAudioClip chooses the click sound from it.
    /// </summary>
    public bool canEntry  = false;
    private GameObject mask;
    /// <summary>
    /// Char_idx of the first qualifying friend, reused when a portrait finishes loading; it keeps
    /// its old value when no friend qualifies.
    /// </summary>
    private uint playerID;

    private UIScrollView parentScrollView;
    /// <summary>
    /// Last played element, compared by instance_id to decide whether to animate; also chooses the
    /// wait in DeleyUnlockLevel.
    /// </summary>
    private CarrerClientEle preEle;
    /// <summary>
    /// Handed to readyCallBack; it is assigned only in the new-level and five-star animation
    /// branches.
    /// </summary>
    private Vector3 toPos;
    public RegistFunction readyCallBack;

    private float effectDuration = 1f;   //特效播放时间

    private void Awake() {

    }

    private void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	}

    /// <summary>
    /// Registration is paired with OnDisable, so the portrait handler runs only while this node is
    /// enabled.
    /// </summary>
    void OnEnable()
    {
        RegistEvent(GameEvent.EventTencent.Event_Tencent_REP_LoadedPortrait, OnHandleLoadedPortrait);
    }

    void OnDisable()
    {
        UnRegistEvent(GameEvent.EventTencent.Event_Tencent_REP_LoadedPortrait, OnHandleLoadedPortrait);
    }

    public void ShowCurrentRaceInfo(LevelDataInfo curLevel, CarrerClientEle ele, int StarCount, bool isLevelOpen) {
        if(curLevel == null) {
            LogManager.Log("当前关卡数据为空！");
            return;
        }

        var friends = FriendsDataManager.Instance.GetSatisfyScenePlayer(curLevel.ID);
        if (friends.Count>0)
        {
            playerID = friends[0].char_idx;
            iconPanel.SetActive(true);
            // A null result leaves the texture unchanged; OnHandleLoadedPortrait assigns it once
            // the load event arrives.
            var picture = LoadingPortraitToLocation.Singleton().LoadingPictureByUserIdWithReturn(playerID);
            if (picture != null)
                iconTexture.mainTextureUnconvertedMaterial = picture;
        }else
        {
            iconPanel.SetActive(false);
        }

        preEle = DataUserManager.Singleton().GetUserInstance().playedEleInfo;
        // A closed level shows the lock without the label and cannot be entered, whatever the
        // record holds.
        if(!isLevelOpen) {
            panel_1.SetActive(true);
            panel_2.SetActive(false);
            panel_3.SetActive(false);
            panel_1.transform.FindChild("Lock").gameObject.SetActive(true);
            panel_1.transform.FindChild("Label").gameObject.SetActive(false);
            canEntry = false;
            return;
        }

        // No record, or a record with zero times, counts as not yet played.
        if(ele == null || ele.times == 0) {
            canEntry = false;
            if(DataUserManager.Singleton().GetUserInstance().IsNewLevel(curLevel.ID)) {  //如果是刚解锁的界面，做特殊动画处理
                this.GetComponent<BoxCollider>().enabled = false;   //播放动画时，禁止点击
                panel_1.SetActive(true);
                panel_2.SetActive(false);
                panel_3.SetActive(false);
                panel_1.transform.FindChild("Lock").gameObject.SetActive(true);   //显示锁
                panel_1.transform.FindChild("Label").gameObject.SetActive(false); //不显示文字

                // The text is set while the label is hidden, so DeleyUnlockLevel can reveal it
                // with the number already filled in.
                panel_1.transform.FindChild("Label").GetComponent<UILabel>().text = curLevel.ExType.ToString() ;   //用来显示文字
                // Needs a UIScrollView on the great-grandparent; the next line dereferences it
                // directly.
                parentScrollView = this.transform.parent.parent.parent.gameObject.GetComponent<UIScrollView>();
                parentScrollView.enabled = false;   //关闭滚动条的滚动，直到动画播放完毕
                mask = OtherTool.GetChildWithName("Mask", parentScrollView.transform.parent).gameObject;   //将蒙板显示出来
                mask.SetActive(true);
                toPos = curLevel.position;
                // For example, ExType 7 gives 7 % 6 = 1, so the unlock starts here. Other values
                // leave the node masked and unclickable until UnLockLevelCallBack is called.
                if (curLevel.ExType%6 == 1)   //暂时 指定关卡号判断
                {
                    UnLockLevelCallBack(null);
                }
                
            } else {               
                panel_1.SetActive(true);
                panel_2.SetActive(false);
                panel_3.SetActive(false);    //进入当前未玩的节点

                panel_1.transform.FindChild("Lock").gameObject.SetActive(false);   //不显示锁
                panel_1.transform.FindChild("Label").gameObject.SetActive(true);   //显示文字

                panel_1.transform.FindChild("Label").GetComponent<UILabel>().text = curLevel.ExType.ToString() ;   //用来显示文字

                canEntry = true;
            }

        } else {
            panel_1.SetActive(false);
            // Five stars uses panel_3 and a sprite animation instead of individual stars.
            if (ele.pass_info.star == 5)   //如果星级为5，显示特殊标签colletion
            {
                panel_2.SetActive(false);
                panel_3.SetActive(true);
                panel_3.transform.FindChild("Label").GetComponent<UILabel>().text = curLevel.ExType.ToString() ;  
                // Animation plays only when this node is the one just played, matched by
                // instance_id.
                if (preEle != null && ele.pass_info.instance_id == preEle.pass_info.instance_id)
                {
                    GameObject itemStarAni = panel_3.transform.FindChild("SpriteAni").gameObject;   //5星的动画播放   
                    itemStarAni.SetActive(true);
                    panel_3.transform.FindChild("Sprite").gameObject.SetActive(false) ;
                    toPos = curLevel.position;
                    StartCoroutine(DelayToShowPlayedInfo(1.5f, itemStarAni));

                }else
                {
                    panel_3.transform.FindChild("SpriteAni").gameObject.SetActive(false) ;
                    panel_3.transform.FindChild("Sprite").gameObject.SetActive(true) ;
                }
             }
            else
            {
                panel_2.SetActive(true);
                panel_3.SetActive(false);
                panel_2.transform.FindChild("Label").GetComponent<UILabel>().text = curLevel.ExType.ToString() ;  
                if(preEle != null && ele.pass_info.instance_id == preEle.pass_info.instance_id) {
                    // Children named "1" to "5" are the stars. For example, star 3 shows 1 to 3
                    // with their scale tween enabled and hides 4 and 5.
                    for (int i = 1; i <= 5; i++)
                    {
                        if (i <= ele.pass_info.star )
                        {
                            GameObject itemStar = panel_2.transform.FindChild(i.ToString()).gameObject;
                            itemStar.SetActive(true);
                            itemStar.GetComponent<TweenScale_Extern>().enabled = true;
                        }else
                        { 
                            panel_2.transform.FindChild(i.ToString()).gameObject.SetActive(false);
                        }
                    }
                }else
                {
                    for (int i = 1; i <= 5; i++)
                    {
                        if (i <= ele.pass_info.star )
                        {
                            panel_2.transform.FindChild(i.ToString()).gameObject.SetActive(true);

                        }else
                        {
                            panel_2.transform.FindChild(i.ToString()).gameObject.SetActive(false) ;
                        }
                    }
                }

                // Runs whether or not this node was just played, so the played record is cleared
                // 1.5 s after any such node is shown.
                StartCoroutine(DelayToShowPlayedInfo(1.5f, null));
            }
            canEntry = true;
        }
    }

    /// <summary>
    /// Returns object so it can serve as a callback; it only starts the coroutine.
    /// </summary>
    public object UnLockLevelCallBack(object arg) {
        LogManager.Log("解锁新赛事");
        StartCoroutine(DeleyUnlockLevel());
        return null;
    }

    private System.Collections.IEnumerator DeleyUnlockLevel() {
        // Zero seconds when no played element exists, otherwise 2 s.
        yield return new WaitForSeconds(preEle == null ? 0 : 2);   //等待存档消息返回，以便显示出要解锁的节点

        unlockEffect.SetActive(true);
        EffectHelper.play(unlockEffect);

        panel_1.transform.FindChild("Lock").gameObject.SetActive(false);   //不显示锁
        panel_1.transform.FindChild("Label").gameObject.SetActive(true);   //显示文字

        SoundManager.Singleton().m_SoundEffect.Play("Sound_Unlock", 1f);
        // Leaves the effect and sound 2 s to play before the node is restored.
        yield return new WaitForSeconds(2f);
        UnlockReady();
    }

    private System.Collections.IEnumerator DelayToShowPlayedInfo(float delayTime, GameObject item) {
        yield return new WaitForSeconds(delayTime);
        if(item != null) {
            item.GetComponent<UISpriteAnimation>().enabled = true;
        }

        DataUserManager.Singleton().GetUserInstance().ClearCareerPlayedInfo();
    }

    //动画播放完毕后还原一些属性
    private void UnlockReady() {
        // Ends on panel_1 with lock hidden and label shown, as set by DeleyUnlockLevel.
        panel_1.SetActive(true);
        panel_2.SetActive(false);
        panel_3.SetActive(false);

        this.GetComponent<BoxCollider>().enabled = true;

        // Fetched again in case it was not set earlier; the same three-parent hierarchy is
        // required.
        if(parentScrollView == null) {
            parentScrollView = this.transform.parent.parent.parent.gameObject.GetComponent<UIScrollView>();
        }
        
        parentScrollView.enabled = true;
        unlockEffect.SetActive(false);
        mask.SetActive(false);        //隐藏蒙板

        // Clearing the unlock info stops IsNewLevel from replaying the animation next time.
        DataUserManager.Singleton().GetUserInstance().ClearLevelUnLockInfo();
        canEntry = true;

        // Called after canEntry becomes true, so the node here gets audioClip_1.
        SetAudioClip();

        if(readyCallBack != null) {
            readyCallBack(this.toPos);
        }
    }

    private void SetAudioClip() {
        // Requires a UIPlaySound on the same object.
        UIPlaySound sound = this.gameObject.GetComponent<UIPlaySound>();
        if (canEntry) {
            sound.audioClip = audioClip_1;
        }else {
            sound.audioClip = audioClip_2;
        }
    }

    private object OnHandleLoadedPortrait(object vArg)
    {
        // Looks up the stored playerID whichever portrait loaded, and sets the texture even if
        // iconPanel is hidden.
        Texture2D picture = GetPortraitFile.Singleton().GetWithId(playerID);
        if (picture != null)
            iconTexture.mainTextureUnconvertedMaterial = picture;
        return null;
    }
}
