/*
 * Drives the main camera's field of view from fight events. A NO2 start event uses its index to
 * pick a target field and easing speed from the inspector arrays, and the matching end event aims
 * back at mOriginField at mCameraEndSpeed. Update then eases the field toward the target until it
 * snaps. Game over resets the field at once and clears mIsRefresh, after which NO2 events are
 * ignored for the life of the component.
 */
using UnityEngine;

public class GameCameraMotionBlur : Controller
{
    public float[] mCameraField;

    public float[] mCameraTranslateSpeed;

    public float mCameraEndSpeed;

    public float mOriginField = 59;

    private float mTargetFieldOfView;

    private float mTargetSpeedOfView;

    private float TargetValue;

	void OnEnable()
	{
		RegistListen (GameEvent.FightingEvent.EVENT_FIGHT_SWITCH_MAINACHARACTER,new RegistFunction(OnListenSwitchCar));

		RegistListen (GameEvent.FightingEvent.EVENT_FIGHT_GAME_START,new RegistFunction(OnListenGameStart));

		RegistEvent(
			GameEvent.FightingEvent.EVENT_FIGHT_CAR_NO2_START,
			new RegistFunction(OnListenShootNo2));
		RegistEvent(
			GameEvent.FightingEvent.EVENT_FIGHT_CAR_NO2_END,
			new RegistFunction(OnListenEndNo2));

		RegistListen (GameEvent.FightingEvent.EVENT_FIGHT_GAME_OVER,new RegistFunction(OnListenGameOver));
	}

	void OnDisable()
	{
		UnRegistListen(GameEvent.FightingEvent.EVENT_FIGHT_SWITCH_MAINACHARACTER,new RegistFunction(OnListenSwitchCar));
		
		UnRegistListen (GameEvent.FightingEvent.EVENT_FIGHT_GAME_START,new RegistFunction(OnListenGameStart));
		
		UnRegistEvent(
			GameEvent.FightingEvent.EVENT_FIGHT_CAR_NO2_START,
			new RegistFunction(OnListenShootNo2));
		UnRegistEvent(
			GameEvent.FightingEvent.EVENT_FIGHT_CAR_NO2_END,
			new RegistFunction(OnListenEndNo2));
		
		UnRegistListen (GameEvent.FightingEvent.EVENT_FIGHT_GAME_OVER,new RegistFunction(OnListenGameOver));
	}

	private object OnListenGameOver(object pSender)
	{
		mIsRefresh = false;
		IsPlay = false;
		Camera.main.fieldOfView = mOriginField;
		return null;
	}

	private object OnListenSwitchCar(object pSender)
	{
		return null;
	}

	private object OnListenGameStart(object pSender)
	{
		return null;
	}

	private object OnListenShootNo2(object pSender)
	{
		if (Camera.main == null)
			return null;
		if (!mIsRefresh)
			return null;
		// pSender must be a boxed int that is a valid index into both mCameraField and
		// mCameraTranslateSpeed, so the two arrays need matching lengths.
		mTargetFieldOfView = mCameraField[(int)pSender];
		mTargetSpeedOfView = mCameraTranslateSpeed[(int)pSender];
		IsPlay = true;
		return null;
	}

	private object OnListenEndNo2(object pSender)
	{
		if (Camera.main == null)
			return null;
		if (!mIsRefresh)
			return null;
		mTargetFieldOfView = mOriginField;
		mTargetSpeedOfView = mCameraEndSpeed;
		IsPlay = true;
		return null;
	}

    void Update()
    {
        UpdateToShow();
    }

    private bool IsPlay;

    private void UpdateToShow()
    {
        if(!IsPlay)
            return;
        if(Camera.main == null)
            return;
        // Lerp closes a fixed fraction of the gap each frame. With speed 5 at 0.02 s per frame it
        // moves 59 toward 70 by 10 percent, to 60.1, so the value only approaches the target and
        // needs the snap below.
        Camera.main.fieldOfView = Mathf.Lerp(Camera.main.fieldOfView,mTargetFieldOfView,Time.deltaTime * mTargetSpeedOfView);
        if(Mathf.Abs(Camera.main.fieldOfView - mTargetFieldOfView) < 0.05f)
        {
            Camera.main.fieldOfView = mTargetFieldOfView;
            IsPlay = false;
        }
    }

    private bool mIsRefresh = true;
}
