/*
 * Shows a floating hint near the player's car. After the game-start listener caches the player and
 * enables handling, each show-hint event with state 3 fades in two tweens, writes its value into
 * one of two labels, and starts a 1.5 second timer; when it runs out, Update fades the tweens back
 * out. Event subscriptions exist only between OnEnable and OnDisable. While a hint is showing,
 * Update also keeps the widget on the player's UI anchor and scales it by camera distance.
 */
using UnityEngine;

public class UIMainGameHintConst : Controller
{
    public Color mTitleColor;
    public Color mTextColor;

    private string mTitleColorStr;
    private string mTextColorStr;

    public UILabel mDriftLabel;
    public UILabel mNo2Label;
    private Camera m_cacheCamera;
    private GameCarPlayer cachePlayer;
    private Transform mCurrentTransform;
    private bool mIsRefresh;

    public TweenAlpha mShowAction_A;
    public TweenAlpha mShowAction_B;

    void Awake()
    {
        // Colors are converted once so every later label text can prefix them as NGUI color codes.
        mTitleColorStr = OtherTool.ConvertColorToNGUIColorWithNoAlpha(mTitleColor);
        mTextColorStr = OtherTool.ConvertColorToNGUIColorWithNoAlpha(mTextColor);
    }

    void Start()
    {
        mCurrentTransform = transform;
        m_cacheCamera = NGUITools.FindCameraForLayer(gameObject.layer);

        mNo2Label.text = mTitleColorStr + "氮气 " + mTextColorStr + " +0123456789";
        mDriftLabel.text = mTitleColorStr + "漂移 " + mTextColorStr + "0123456789 m";
    }

    void OnEnable()
    {
        RegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_SHOW_HINT, OnHandleShowGameHint);
        RegistListen(GameEvent.FightingEvent.EVENT_FIGHT_GAME_START, OnListenGameStart);
    }

    void OnDisable()
    {
        UnRegistEvent(GameEvent.FightingEvent.EVENT_FIGHT_SHOW_HINT, OnHandleShowGameHint);
        UnRegistListen(GameEvent.FightingEvent.EVENT_FIGHT_GAME_START, OnListenGameStart);
    }


    object OnListenGameStart(object pSender)
    {
        // Hints stay ignored until this flag is set. The cast throws if the current level is not a
        // GameSceneMainGame.
        mIsRefresh = true;
        cachePlayer = ((GameSceneMainGame)GameSceneManager.Singleton().mCurrentLevel).m_GameCarPlayer;

        return null;
    }

    object OnHandleShowGameHint(object pSender)
    {
        StructShowGameHint Target = (StructShowGameHint)pSender;

        if (Target.m_HintState != 3 || mIsRefresh == false)
        {
            return null;
        }

        // The fade-in restarts only when the tween is not heading forward or the drift label is
        // nearly transparent (alpha below 0.1). A hint arriving while one is already visible just
        // updates its text and timer.
        if (mShowAction_A.direction != AnimationOrTween.Direction.Forward || mDriftLabel.color.a < 0.1f)
        {
            mShowAction_A.PlayForward();
            mShowAction_B.PlayForward();

            mShowAction_A.ResetToBeginning();
            mShowAction_B.ResetToBeginning();
        }

        switch (Target.m_HintType)
        {
            case EGameHintType.Common_1:
                mNo2Label.text = mTitleColorStr + "氮气 " + mTextColorStr + " +" + Target.m_Value;
                break;
            case EGameHintType.Common_6:
                mDriftLabel.text = mTitleColorStr + "漂移 " + mTextColorStr + Target.m_Value + " m";
                break;
            default:
                break;
        }

        // Each new hint resets the timer to 1.5 seconds, so repeated hints keep the display up.
        mIsWaitTimer = 1.5f;
        mIsShowHint = true;

        return null;
    }

    private float mIsWaitTimer = 1.0f;
    private bool mIsShowHint = false;

    void Update()
    {
        if (mIsShowHint == false)
        {
            return;
        }

        mIsWaitTimer -= Time.deltaTime;
        if (mIsWaitTimer <= 0)
        {
            // Mirrors the fade-in check: the fade-out starts when the tween is not heading in
            // reverse or the label is still nearly opaque.
            if (mShowAction_A.direction != AnimationOrTween.Direction.Reverse || mDriftLabel.color.a > 0.9f)
            {
                mShowAction_A.PlayReverse();
                mShowAction_B.PlayReverse();

                mShowAction_A.ResetToBeginning();
                mShowAction_B.ResetToBeginning();
            }
            mIsShowHint = false;
        }


        // This line is reached only while a hint is showing, so repositioning happens only then.
        UpdateInitPos();
    }

    void UpdateInitPos()
    {
        if (cachePlayer == null || m_cacheCamera == null || Camera.main == null)
        {
            return;
        }

        // The anchor goes from world space to screen space through the main camera, then back into
        // the UI camera's world space. The widget keeps its own z.
        Vector3 PosPlayer = m_cacheCamera.ScreenToWorldPoint(Camera.main.WorldToScreenPoint(cachePlayer.mLeftUIPos.position));
        mCurrentTransform.position = new Vector3(PosPlayer.x, PosPlayer.y, mCurrentTransform.position.z);
        // Scale falls linearly with camera distance: distance 0 gives 1, and 15 gives 0.5.
        mCurrentTransform.localScale = (1 - cachePlayer.mCameraNo2.GetCurrentCameraDistance() / 30) * Vector3.one;
    }
}
