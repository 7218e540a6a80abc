/*
 * Controls one race card in the race selection list. ShowRaceInfo fills in the card's text,
 * colours and background, then picks one of four states. These are: locked for good, locked until
 * a main task is passed, open, or open with an unlock animation when the race's competition type
 * is in the user's unLockCompetition set. canEntry records whether the card is playable and
 * selects its click sound. During the animation the card starts greyed, and the surrounding scroll
 * view is disabled and raised in depth. UnlockLevel then plays the effect, and UnlockReady
 * restores the card and re-enables scrolling.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using zenvodor.app.activity;

/*
 * date  ：2013-04-09
 * desc  ：赛事的控制器
 */
public class UIRacingTypeControl : Controller
{
	public UILabel raceName; 
	public UILabel raceIntro;
	public UIButton raceButton;
	public GameObject introButton;  // + 按钮
	public GameObject cupSprite;
	public UILabel unlockLabel; //解锁提示label
	public GameObject lockSprite; //锁定图片
	public UITexture bgTexture;
	public GameObject unlockEffect; //解锁特效
    public GameObject boxEffect; //开箱特效
    public GameObject starCountObj;
    public UILabel starCountLabel;

	public AudioClip audioClip_1;
	public AudioClip audioClip_2;
	private UIScrollView scrollView;

	private RaceDataInfo raceDataInfo;

	/// <summary>
	/// Set only by ShowRaceInfo and UnlockReady; SetAudioClip reads it to choose between the two
	/// clips.
	/// </summary>
	public bool canEntry;

	void Start()
	{
	}
	
	public void ShowRaceInfo( RaceDataInfo raceInfo )
	{
		//赛事信息
		raceName.text = raceInfo.Name;
		raceName.gradientTop = raceInfo.Name_RGB[0];
		raceName.gradientBottom = raceInfo.Name_RGB[1];
		raceIntro.text = raceInfo.Intro;
		raceIntro.color = raceInfo.Intro_RGB[0];
		// Loads the texture named "UIRace_" plus the race's Background value, falling back to
		// "UIRace_0" when that returns null.
		Texture _tex = ResourcesManager.Singleton().LoadRaceBGTextureIconInResources("UIRace_" + raceInfo.Background);
		if(_tex != null)
		{
			bgTexture.mainTexture = _tex;
		}
		else
		{
			_tex = ResourcesManager.Singleton().LoadRaceBGTextureIconInResources("UIRace_0");
			bgTexture.mainTexture = _tex;
		}
		
		//解锁
		if( raceInfo.LockEver )
		{
			lockSprite.SetActive(true);
			unlockLabel.text = "敬请期待！";
			bgTexture.m_IsGray = true;
			canEntry = false;
			// The greyed look combines m_IsGray with a tint of 150/255 ≈ 0.59 on each colour
			// channel.
			bgTexture.GetComponent<UIWidget>().color = new Color(150f/255f, 150f/255f, 150f/255f);
		}
		else
		{
			string taskName = string.Empty;
			// A TaskOpenID of 0 means no task requirement: taskName stays empty and the check
			// below treats the race as open.
			if(raceInfo.TaskOpenID != 0)
			{
	            taskName = DataConfigTask.Singleton().GetConfigInfo(raceInfo.TaskOpenID).Name;
			}

			unlockLabel.text = "[a1dbff]完成任务[-] [fff981]" + taskName + "[-]\n[a1dbff]开启[-]";
	        // The race opens when it has no task, the main task is passed, or
	        // GlobalConst.IsDebugResult is set.
	        if (raceInfo.TaskOpenID == 0 || TaskDataManager.Instance.IsPassMainTask(raceInfo.TaskOpenID) || GlobalConst.IsDebugResult)
			{		
	            if (DataUserManager.Singleton().GetUserInstance().unLockCompetition.Contains((zenvodor.app.scene.CompetitionType)(byte)raceInfo.RaceType))
				{
					lockSprite.SetActive(true);
					raceButton.SetEnable(false);
					canEntry = false;
					bgTexture.m_IsGray = true;
					bgTexture.GetComponent<UIWidget>().color = new Color(150f/255f, 150f/255f, 150f/255f);
					// The scroll view is expected on the card's grandparent. It is disabled so the
					// list cannot move during the animation, and the parent's depth is raised to
					// 3; UnlockReady undoes both.
					scrollView = transform.parent.parent.gameObject.GetComponent<UIScrollView>();
					scrollView.enabled = false;

					transform.parent.GetComponent<UIWidget>().depth = 3;

					StartCoroutine(UnlockLevel(0.3f));
				}
				else
				{
					lockSprite.SetActive(false);
					bgTexture.m_IsGray = false;
					canEntry = true;
					bgTexture.GetComponent<UIWidget>().color = Color.white;
				}
			}
			else
			{
				canEntry = false;
				lockSprite.SetActive(true);
				bgTexture.m_IsGray = true;
				bgTexture.GetComponent<UIWidget>().color = new Color(150f/255f, 150f/255f, 150f/255f);
			}
		}
		
	
		// It is called after canEntry is decided. In the animation path canEntry is still false
		// here, so UnlockReady calls it again.
		SetAudioClip();

		//是否显示介绍按钮
		raceDataInfo = raceInfo;

		if(raceInfo.MainType == MainType.MainRace)
		{
			introButton.SetActive(true);
            starCountObj.SetActive(false);
			UIEventListener.Get(introButton).onClick = OpenRaceIntro;
		}
		else
		{
			introButton.gameObject.SetActive(false);
            raceIntro.gameObject.SetActive(false);
            starCountObj.SetActive(true);
            // Shows the classic subtotal for this race over a fixed 36, for example "12/36".
            starCountLabel.text = DataUserManager.Singleton().GetUserInstance().GetClassicSubTotalScore(zenvodor.app.scene.CompetitionType.ccompetition_classic, raceInfo.RaceType).ToString() + "/36";
		}
	}

	/// <summary>
	/// Waits delayTime, plays the unlock effect and sound, and hides the lock. It then waits for
	/// the effect's duration before calling UnlockReady.
	/// </summary>
	IEnumerator UnlockLevel( float delayTime )
	{
		yield return new WaitForSeconds(delayTime);
		EffectHelper.play(unlockEffect);
		lockSprite.SetActive(false);
        SoundManager.Singleton().m_SoundEffect.Play("Sound_Unlock",-1);

		yield return new WaitForSeconds(EffectHelper.getDuration(unlockEffect));
		UnlockReady();

        
	}

	void UnlockReady()
	{
		bgTexture.m_IsGray = false;
		bgTexture.GetComponent<UIWidget>().color = Color.white;
        boxEffect.SetActive(true);
		raceButton.SetEnable(true);
		canEntry = true;
		scrollView.enabled = true;

		transform.parent.GetComponent<UIWidget>().depth = 0;

        SetAudioClip();
    }

	void OpenRaceIntro( GameObject arg )
	{
		ShowUIInfo showInfo = new ShowUIInfo();
		showInfo.UIName = "UIShowRaceTips";
		showInfo.pSender = raceDataInfo;
		SendEvent(GameEvent.UIEvent.EVENT_UI_SHOW_UI, showInfo);
	}

	/// <summary>
	/// Requires a UIPlaySound component on this same GameObject.
	/// </summary>
	void SetAudioClip()
	{
        UIPlaySound play_sound = this.gameObject.GetComponent<UIPlaySound>();
        if(canEntry)
		{
			play_sound.audioClip = audioClip_1;
		}
		else
		{
			play_sound.audioClip = audioClip_2;
		}
	}
}
