/*
 * Plays one overtake hint. InitWithHintType starts a move tween, a sound, and a sprite animation
 * that steps through mAniName forward and then back, one frame every mShowAniTimeSpace seconds.
 * When the backward run ends, UpdateMove glides mEffectObject toward TargetMovePos. Once it is
 * close, the object is hidden and the hint goes back through the owner's HideLabel.
 */
using UnityEngine;

public class UIMainGameHintControl_OverTake : MonoBehaviour
{
    public float mShowAniTimeSpace = 0.05f;
    public string[] mAniName;
    private float mShowAniTimer;
    private float mNextShowAniTime;
    private bool mIsShowAni;
    private bool mIsForward = true;

    private UIMainGameHint_OverTake m_Father;

    public UISprite mEffectAni;

    private Vector3 TargetMovePos;
    private int mCurrentShowIndex;

    public GameObject mEffectObject;
    public TweenPosition mTweenMove;
    private bool IsShowPartical;
    private bool mIsPlayMove;
    void Start()
    {
        if (GlobalValueManager.GetGlobalQuality() >= 2)
        {
            IsShowPartical = true;
        }
    }

    void Awake()
    {
        // The volume is read once, from the sound manager's effect volume.
        audio.volume = SoundManager.Singleton().m_SoundEffect.GetVolume();
    }

    public void InitWithHintType(UIMainGameHint_OverTake Father, Vector3 TargetPos)
    {
        transform.localPosition = Vector3.zero;
        m_Father = Father;
        mIsShowAni = true;
        TargetMovePos = TargetPos;
        mEffectAni.name = mAniName[0];
        mIsForward = true;
        mNextShowAniTime = mShowAniTimeSpace;
        mCurrentShowIndex = 0;
        mIsPlayMove = false;
        mShowAniTimer = 0;

        mEffectObject.SetActive(false);
        mEffectObject.transform.localPosition = Vector3.zero;
        mTweenMove.ResetToBeginning();
        mTweenMove.PlayForward();
        audio.Play();
    }

    void Update()
    {
        UpdateSprite();
        UpdateMove();
    }

    void UpdateSprite()
    {
        if (mIsShowAni == false)
        {
            return;
        }

        mShowAniTimer += Time.deltaTime;

        // The animation moves at most one step per Update. With three names the index goes 1, 2,
        // then 3, which reverses the run and shows mEffectObject on high quality. The next steps
        // go 2, 1, 0, so the last frame holds for two intervals, and -1 starts the move.
        if (mShowAniTimer > mNextShowAniTime)
        {
            mNextShowAniTime += mShowAniTimeSpace;

            if (mIsForward)
            {
                mCurrentShowIndex++;
            }
            else
            {
                mCurrentShowIndex--;
            }

            if (mIsForward == false && mCurrentShowIndex < 0)
            {
                mIsShowAni = false;
                mIsPlayMove = true;
                return;
            }

            if (mIsForward == true && mCurrentShowIndex >= mAniName.Length)
            {
                mIsForward = !mIsForward;

                if (IsShowPartical)
                {
                    mEffectObject.SetActive(true);
                }
                return;
            }

            mEffectAni.spriteName = mAniName[mCurrentShowIndex];
        }
    }

    void UpdateMove()
    {
        if (mIsPlayMove == false)
        {
            return;
        }

        // Each frame closes about deltaTime × 2 of the remaining gap, so the object slows near the
        // target; the move ends within about 0.32 units.
        mEffectObject.transform.position = Vector3.Lerp(mEffectObject.transform.position, TargetMovePos, Time.deltaTime * 2);
        if ((mEffectObject.transform.position - TargetMovePos).sqrMagnitude < 0.1f)
        {
            mIsPlayMove = false;
            mEffectObject.SetActive(false);

            m_Father.HideLabel(this);
        }
    }
}
