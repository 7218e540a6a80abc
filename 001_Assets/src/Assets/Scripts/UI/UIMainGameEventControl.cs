/*
 * Plays one pop-up in the race event feed and reports back to its owning UIMainGameEvent when
 * done. Plain text slides and fades in, waits 1.4 seconds after the show tween ends, then slides
 * out and calls HideEvent. Text shaped label|x|y|z plays a staged star animation, then flies an
 * effect to that world position and calls HideEvent on arrival. InitWithSpriteName must run first,
 * as it sets the owner both paths report to.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

public class UIMainGameEventControl : MonoBehaviour
{
    public TweenAlpha[] mTweenAlphaShowList;
    public TweenPosition mTweenShow;
    public TweenPosition mTweenHide;
    public AudioSource mAudio;
    public AudioSource mAudioStar;
    public UILabel mEventSprite;
    private UIMainGameEvent mFather;
    public GameObject mNorGameObject;
    public GameObject mStarGameObject;
    public UILabel mStarLabel;
    public UITweener[] mStarLabelShow;
    public TweenScale mStarShowA;
    public TweenAlpha mStarShowB;
    public EffectCarDestroy mShowStarEffect;
    public EffectCarDestroy mMoveStarEffect;
    private bool mIsStartMove;
    private Vector3 mMoveTargetPos;
    void Awake()
    {
        mAudio = audio;
    }
    
    public void InitWithSpriteName(string SpriteName,UIMainGameEvent Father)
    {
        mFather = Father;
        // Resets move state and both tweens so a reused pop-up carries nothing from its last
        // event.
        mMoveStarEffect.gameObject.SetActive(false);
        mIsStartMove = false;
        mTweenShow.enabled = false;
        mTweenHide.enabled = false;
        if (SpriteName.Contains("|"))
        {
            InitWithStar(SpriteName);
        }
        else
        {
            InitWithNor(SpriteName);
        }
    }

    void InitWithNor(string SpriteName)
    {
        mStarGameObject.SetActive(false);
        mNorGameObject.SetActive(true);
        mEventSprite.text = SpriteName;
        mEventSprite.MakePixelPerfect();
        mTweenShow.ResetToBeginning();
        mTweenShow.PlayForward();
        mAudio.Play();
        for (int i = 0; i < mTweenAlphaShowList.Length; ++i)
        {
            mTweenAlphaShowList[i].ResetToBeginning();
            mTweenAlphaShowList[i].PlayForward();
        }
    }

    void InitWithStar(string SpriteName)
    {
        mNorGameObject.SetActive(false);
        mStarGameObject.SetActive(true);

        string[] MainSprite = SpriteName.Split('|');
        mStarLabel.text = MainSprite[0];
        // Needs at least four parts, read with float.Parse under the current culture; "A|1.5|2|0"
        // targets (1.5, 2, 0).
        mMoveTargetPos = new Vector3(float.Parse(MainSprite[1]), float.Parse(MainSprite[2]), float.Parse(MainSprite[3]));
        mAudioStar.Play();

        for (int i = 0; i < mStarLabelShow.Length; ++i)
        {
            mStarLabelShow[i].ResetToBeginning();
            mStarLabelShow[i].PlayForward();
        }
        StartCoroutine(WaitShowStarLabelEnd());
    }

    IEnumerator WaitShowStarLabelEnd()
    {
        yield return new WaitForSeconds(0.5f);
        mShowStarEffect.ShowDestroyEffect();
        mStarShowA.ResetToBeginning();
        mStarShowA.PlayForward();
        mStarShowB.ResetToBeginning();
        mStarShowB.PlayForward();
        yield return new WaitForSeconds(0.4f);
        // Reverses only the second entry, so mStarLabelShow needs at least two; the flight starts
        // 1.3 seconds after the sequence began.
        mStarLabelShow[1].PlayReverse();
        yield return new WaitForSeconds(0.2f);
        mStarShowA.PlayReverse();
        yield return new WaitForSeconds(0.2f);
        mIsStartMove = true;
        mMoveStarEffect.gameObject.SetActive(true);
    }

    void Update()
    {
        UpdateMove();
    }

    void UpdateMove()
    {
        if (!mIsStartMove)
        {
            return;
        }
        // Covers a fixed share of the remaining distance per frame, so it slows near the target
        // and stops within about 0.022 units.
        mMoveStarEffect.transform.position = Vector3.Lerp(mMoveStarEffect.transform.position, mMoveTargetPos, Time.deltaTime * 5);
        if ((mMoveStarEffect.transform.position - mMoveTargetPos).sqrMagnitude < 0.0005f)
        {
            mFather.HideEvent(this);
            mIsStartMove = false;
            mMoveStarEffect.transform.localPosition = Vector3.zero;
            mMoveStarEffect.gameObject.SetActive(false);
        }
    }

    public void OnFinishTweenShow()
    {
        StartCoroutine("StartWait");
    }

    IEnumerator StartWait()
    {
        yield return new WaitForSeconds(1.4f);
        SetHide();
    }

    public void SetHide()
    {
        // The wait is started by name so that calling SetHide early cancels it and the hide tween
        // is not restarted.
        StopCoroutine("StartWait");
        mTweenHide.ResetToBeginning();
        mTweenHide.PlayForward();
    }

    public void OnFinishTweenHide()
    {
        mFather.HideEvent(this);
    }
}
