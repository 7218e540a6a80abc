/*
 * Fills one career race tile according to whether the level is locked, open but never raced, or
 * already raced. ShowCurrentRaceInfo shows exactly one of panel_1 (lock hint), panel_2 (open) or
 * panel_3 (stars and cup) and sets canEntry. For a level the user instance reports as new, the
 * tile first shows as locked, with clicks, scrolling and a mask blocking input. It then starts
 * DeleyUnlockLevel, which plays the unlock effect after a staggered delay and hands over to
 * UnlockReady to restore input. SetAudioClip runs last in both paths, so the click sound always
 * follows the final canEntry value.
 */
using UnityEngine;
using zenvodor.app.unit;

public class UIShowCareerRaceInfo : Controller
{
    public GameObject panel_1;
    public GameObject panel_2;
    public GameObject panel_3;
    public GameObject introSprite;
    public GameObject unlockEffect;
    public UILabel introLabel;
    public UILabel nameLabel;

    public UITexture raceTexture;

    public AudioClip audioClip_1;
    public AudioClip audioClip_2;

    /// <summary>
    /// Written by every branch of ShowCurrentRaceInfo and by UnlockReady; SetAudioClip reads it to
    /// pick audioClip_1 when true and audioClip_2 when false.
    /// </summary>
    public bool canEntry = false;

    /// <summary>
    /// parentScrollView and mask are assigned only in the new-level branch, and UnlockReady uses
    /// both, so UnlockReady depends on that branch having run first.
    /// </summary>
    private UIScrollView parentScrollView;
    private GameObject mask;
    /// <summary>
    /// Measured from unlockEffect before the coroutine starts; it sets both the stagger step and
    /// the coroutine's second wait.
    /// </summary>
    private float effectDuration;

    void Awake()
    {

    }

    void Start()
    {
        // The effect stays hidden until DeleyUnlockLevel turns it on, and UnlockReady hides it
        // again.
        unlockEffect.SetActive(false);
    }

    void Update()
    {

    }
    /// <summary>
    /// 显示当前关卡的信息
    /// </summary>
    /// <param name="curLevel"></param>
    /// <param name="currentLevelInfo"></param>
    /// <param name="StarCount"></param>
    public void ShowCurrentRaceInfo(LevelDataInfo curLevel, CarrerClientEle currentLevelInfo, int StarCount, bool isLevelOpen)
    {
        if (curLevel == null)
        {
            LogManager.Log("当前关卡数据为空！");
            return;
        }

        Texture tx = ResourcesManager.Singleton().LoadRaceTextureIconInResources(curLevel.MapPrefab);
        if (tx != null)
        {
            raceTexture.mainTexture = tx;
        }

        nameLabel.text = curLevel.Name;
        // Locked level: shows the lock panel with the required star count, greys the race texture
        // and hides the name.
        if (!isLevelOpen)
        {
            panel_1.SetActive(true);
            panel_2.SetActive(false);
            panel_3.SetActive(false);

            UILabel label = panel_1.GetComponentInChildren<UILabel>();
            label.text = "需要[ffe052]" + curLevel.Unlock_Stars + "[-]颗星并且通关前一关卡解锁";

            raceTexture.gameObject.GetComponent<UIWidget>().m_IsGray = true;
            nameLabel.gameObject.SetActive(false);
            canEntry = false;
        }
        else if (currentLevelInfo == null || currentLevelInfo.times == 0)
        {
            // Open but with no record or zero runs, so there are no stars to show yet.
            canEntry = false;
            if (DataUserManager.Singleton().GetUserInstance().IsNewLevel(curLevel.ID))
            {
                panel_1.transform.FindChild("Label").GetComponent<UILabel>().text = "需要[ffe052]" + curLevel.Unlock_Stars + "[-]颗星并且通关前一关卡解锁";

                // Clicks on this tile and scrolling of the list are blocked for the whole
                // animation; UnlockReady turns both back on.
                GetComponent<BoxCollider>().enabled = false;
                parentScrollView = transform.parent.parent.gameObject.GetComponent<UIScrollView>();
                parentScrollView.enabled = false;
                raceTexture.gameObject.GetComponent<UIWidget>().m_IsGray = true;

                panel_1.SetActive(true);
                panel_2.SetActive(false);
                panel_3.SetActive(false);
                nameLabel.gameObject.SetActive(false);

                mask = OtherTool.GetChildWithName("Mask", parentScrollView.transform.parent).gameObject;
                mask.SetActive(true);
                effectDuration = EffectHelper.getDuration(unlockEffect);
                
                LogManager.Log("effectDuration:" + effectDuration);
                // The delay is staggered by the level's unlock index so several unlocks play one
                // after another. For example, with index 2 and effectDuration 1.0 the wait is 2 ×
                // (1.0 + 0.6) + 0.6 = 3.8 s.
                StartCoroutine(DeleyUnlockLevel(DataUserManager.Singleton().GetUserInstance().GetUnlockIndex(curLevel.ID) * (effectDuration+0.6f)+0.6f, curLevel.ID));
            }
            else
            {
                // Already unlocked earlier: panel_2 is shown right away and the tile can be
                // entered.
                panel_1.SetActive(false);
                panel_2.SetActive(true);
                panel_3.SetActive(false);
                canEntry = true;
            }
        }
        else
        {
            panel_1.SetActive(false);
            panel_2.SetActive(false);
            panel_3.SetActive(true);
            nameLabel.gameObject.SetActive(true);
            // Lights the first N star children, where N is the record's star count capped at 5.
            // For example, 3 stars turns on Star_1 to Star_3; stars already lit are not switched
            // off.
            for (int i = 1; i <= currentLevelInfo.pass_info.star && i <= 5; i++)
            {
                panel_3.transform.FindChild("Star_" + i).GetChild(0).gameObject.SetActive(true);
            }

            // Only a full 5-star result shows CupSprite; any lower count shows CupSprite2 instead.
            if (currentLevelInfo.pass_info.star == 5)
            {
                panel_3.transform.FindChild("CupSprite").gameObject.SetActive(true);
                panel_3.transform.FindChild("CupSprite2").gameObject.SetActive(false);
            }
            else
            {
                panel_3.transform.FindChild("CupSprite").gameObject.SetActive(false);
                panel_3.transform.FindChild("CupSprite2").gameObject.SetActive(true);
            }
            canEntry = true;
        }
        // Runs after every non-null path so the click sound matches the canEntry value just set.
        SetAudioClip();
    }

    /// <summary>
    /// Waits for the staggered delay, then shows the effect, hides the lock icon and plays the
    /// unlock sound. It waits one more effect length before handing over to UnlockReady.
    /// </summary>
    System.Collections.IEnumerator DeleyUnlockLevel(float delayTime,uint raceID)
    {
        yield return new WaitForSeconds(delayTime);
        unlockEffect.SetActive(true);
        panel_1.transform.FindChild("LockSprite").gameObject.SetActive(false);
        SoundManager.Singleton().m_SoundEffect.Play("Sound_Unlock", 1f);
        yield return new WaitForSeconds(effectDuration);
        UnlockReady(raceID);
    }

    void UnlockReady(uint raceID)
    {
        panel_1.SetActive(false);
        panel_2.SetActive(true);
        panel_3.SetActive(false);
        GetComponent<BoxCollider>().enabled = true;
        parentScrollView.enabled = true;
        raceTexture.gameObject.GetComponent<UIWidget>().m_IsGray = false;
        nameLabel.gameObject.SetActive(true);
        unlockEffect.SetActive(false);
        mask.SetActive(false);
        // Clears the user's pending level-unlock info once the animation is done.
        DataUserManager.Singleton().GetUserInstance().ClearLevelUnLockInfo();
        canEntry = true;
        // canEntry has just become true, so the click sound switches to audioClip_1.
        SetAudioClip();
    }

    void SetAudioClip()
    {
        UIPlaySound playSound = gameObject.GetComponent<UIPlaySound>();
        if (canEntry)
        {
            playSound.audioClip = audioClip_1;
        }
        else
        {
            playSound.audioClip = audioClip_2;
        }
    }
}
