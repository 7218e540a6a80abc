/*
 * Drag-to-steer HUD. A press places a steering slider under the touch and hides the hint on the
 * opposite side of the screen. Dragging turns slider movement into a wheel angle, and releasing
 * restores both hints. Only the touch that started the press is followed; any other touch just
 * resets the slider to its cached value. Each frame, Update applies the angle to the car, or eases
 * the slider and wheel back to center when nothing is pressed, then refreshes the shared HUD
 * readouts and keyboard shortcuts.
 */
using UnityEngine;

public class UIMainGame_D : UIMainGame_B {

	public UISlider mSteerSlider;

	public TweenAlpha mLeftTweenAction;

	public TweenAlpha mRightTweenAction;

	public UISlider mWheelSlider;

	public GameObject mSteerPoint;

	public BoxCollider[] mLeftButton;

	public BoxCollider[] mRightButton;

	public UIMainGame_Component_No2 mNo2Component_Other;

	public float mAddRotateValue = 2;

	public float mAddMaxCount = 13;

	public float mSteerOriginValue = 0.5f;

	private int mCurrentClickCount;

	private float mTargetSteerAngle;

	private float mCurrentSteerAngle;

	private bool mIsPressSteer;

	/// <summary>
	/// A value of -1 means the drag origin has not been captured yet; the first ClickSteer after a
	/// press records it.
	/// </summary>
	private float mStartSteerAngle = -1;

	public float mCacheSliderValue  = -1;
	
	public UICamera.MouseOrTouch mCacheTouch;
	//点击左侧

	public void PressSteer()
	{
		// A second finger that presses while another touch owns the steering is ignored.
		if(mCacheTouch != null && mCacheTouch != UICamera.currentTouch)
			return;
		// Presses are locked out when the raycast check fails, when the game is nearly paused, or
		// when AI drives the car. While locked, ClickSteer and ReleaseSteer only re-center the
		// slider.
		if((CheckIsRaycast() == false || Time.timeScale < 0.1f) || (mCar != null && mCar.mIsControlByAI))
		{
			IsLock = true;
			return;
		}
		mCacheTouch = UICamera.currentTouch;
		mCacheSliderValue = 0.5f;
		IsLock = false;
		if(GetIsClickLeft())
		{
			SetIsActiveRightSteer(false);
		}else {
			SetIsActiveLeftSteer(false);
		}
		mSteerSlider.value = mCacheSliderValue;
		// Moves the slider to the touch point, so the drag starts wherever the finger landed.
		mSteerSlider.gameObject.transform.position = new Vector3(UICamera.lastWorldPosition.x,UICamera.lastWorldPosition.y,UICamera.lastWorldPosition.z);
		mIsPressSteer = true;
		mStartSteerAngle = -1;
		mSteerPoint.SetActive(true);
	}

	//点击中
	public void ClickSteer()
	{
		if(IsLock)
		{
			mSteerSlider.value = 0.5f;
			return;
		}
		if(mCacheTouch != UICamera.currentTouch)
		{
			mSteerSlider.value = mCacheSliderValue;
			return;
		}
		if(mIsPressSteer)
		{
			if(mStartSteerAngle < 0)
			{
				mStartSteerAngle = mSteerSlider.value;
			}
			mCacheSliderValue = mSteerSlider.value;
			// The slider's offset from the press origin is negated and scaled by 2 × mAddMaxCount.
			// With mAddMaxCount 13, dragging from 0.5 to 0.6 gives -2.6.
			mCurrentSteerAngle = -(mSteerSlider.value - mStartSteerAngle)* mAddMaxCount*2;
		}
	}

	public void ReleaseSteer()
	{
		if(IsLock){
			mSteerSlider.value = 0.5f;
			return;
		}
		if(mCacheTouch != UICamera.currentTouch)
			return;
		mCacheTouch = null;
		mStartSteerAngle = -1;
		mIsPressSteer = false;
		mSteerPoint.SetActive(false);
		SetIsActiveLeftSteer(true);
		SetIsActiveRightSteer(true);
	}

	private void SetIsActiveLeftSteer(bool IsActive){
		if(IsActive && mLeftTweenAction.direction == AnimationOrTween.Direction.Reverse)
		{
			mLeftTweenAction.Play(IsActive);
		}else if(!IsActive && mLeftTweenAction.direction == AnimationOrTween.Direction.Forward){
			mLeftTweenAction.Play(IsActive);
			SetIsEnableLeftButton(true);
		}
	}

	public void SetIsEnableLeftButton(bool IsEnable)
	{
		for (int i = 0; i < mLeftButton.Length; i++) {
			mLeftButton[i].enabled = IsEnable;
		}
	}	
	
	public void SetIsEnableRightButton(bool IsEnable)
	{
		for (int i = 0; i < mRightButton.Length; i++) {
			mRightButton[i].enabled = IsEnable;
		}
	}
	
	public void LeftTweenFinishCallback()
	{
		if(mLeftTweenAction.direction == AnimationOrTween.Direction.Forward)
		{
			SetIsEnableLeftButton(false);
		}
	}
	
	public void RightTweenFinishCallback()
	{
		if(mRightTweenAction.direction == AnimationOrTween.Direction.Forward)
		{
			SetIsEnableRightButton(false);
		}
	}

	
	private void SetIsActiveRightSteer(bool IsActive){
		if(IsActive && mRightTweenAction.direction == AnimationOrTween.Direction.Reverse)
		{
			mRightTweenAction.Play(IsActive);
		}else if(!IsActive && mRightTweenAction.direction == AnimationOrTween.Direction.Forward){
			mRightTweenAction.Play(IsActive);
			SetIsEnableRightButton(true);
		}
	}

	private void UpdateSliderValue()
	{
		// Maps the wheel angle back onto the 0–1 slider around 0.5. With mAddMaxCount 13, an angle
		// of 13 gives 1.0 and an angle of -13 gives 0.
		mWheelSlider.value = mCar.mWheelAngle / (mAddMaxCount * 2) + 0.5f;
	}

	protected override void Update()
	{
		if(mCar == null)
		{
			return;
		}
		// While pressed, the drag angle is scaled by the car's drift steer sensitivity. When
		// released, the slider, wheel and drag angle all ease toward neutral. Under AI control
		// neither branch runs, so steering is left to the AI.
		if(mIsPressSteer && !mCar.mIsControlByAI)
		{
			mCar.SetWheelAngle(mCurrentSteerAngle * mCar.mDriftSteerSensitiveFactor);
		}else if(!mIsPressSteer && !mCar.mIsControlByAI){
			//有AI的控制情况先保持不动
			mSteerSlider.value = Mathf.Lerp(mSteerSlider.value,mSteerOriginValue,5*Time.deltaTime);
			mCacheSliderValue = mSteerSlider.value;
			float mData = Mathf.Lerp(mCar.mWheelAngle,0,Time.deltaTime * mCar.mSubWheelAngleSpeed);
			mCar.SetWheelAngle(mData);
			mCurrentSteerAngle = Mathf.Lerp(mCurrentSteerAngle,0,Time.deltaTime *mCar.mSubWheelAngleSpeed);
		}
		
		UpdateSliderValue();
		mSpeedLabel.text = ((int)(mCar.mCurrenMoveSpeed+1)).ToString();
		mSpeedComponent.SetSpeed(mCar.mCurrenMoveSpeed,mCar.mParameter.GetMaxSpeed(),mCar.GetNo2MaxSpeed(3),mCar.GetNo2Level());
		mHPComponent.SetHP(mCar.mHP,mCar.mParameter.GetMaxHP());
		mLapComponent.SetRankValue(mCar.GetAllDistance(),PathCrossManager.Singleton().DistanceByLap((int)mCar.mCurrentLimitLap));
		// Distance is divided by 1000 and rounded to two decimals for the km readout; for example,
		// 2500 shows as 2.5.
		mCurrentMoveLabel.text = "行驶 " + ((float)decimal.Round((decimal)(mCar.mCurrentMoveDistance/1000f),2)).ToString() + "km";
		if(mIsEnableShowNO){
			mCurrentRankLabel.text = OtherTool.ConvertNumberToRankString(mCar.mCurrentRankNumber)
				+ "名/"+  OtherTool.ConvertNumberToRankString(m_GameSceneMainGame.m_GameCarList.Count);
		}else{
			mCurrentRankLabel.text = string.Empty;
		}
		
		mNo2Component.SetNo2Fill(mCar.mWheelAngle,mCar.GetNo2ShootCount(),mCar.GetNo2Level(),mCar.GetIsEnableNextNo2(),mCar.mNo2Value,mCar.mParameter.GetNo2MaxValue());
		// The second No2 component receives exactly the same values as the first.
		mNo2Component_Other.SetNo2Fill(mCar.mWheelAngle,mCar.GetNo2ShootCount(),mCar.GetNo2Level(),mCar.GetIsEnableNextNo2(),mCar.mNo2Value,mCar.mParameter.GetNo2MaxValue());
		if(Input.GetKeyDown("space"))
		{
			OnClickSpace();
		}else if(Input.GetKeyUp("space")){
			OnReleaseSpace();
		}
		if(Input.GetKeyDown(KeyCode.LeftShift))
		{
			OnPressNo2();
		}
	}

	protected bool GetIsClickLeft()
	{
		// A touch counts as left when its x lies left of the horizontal screen midpoint.
		return UICamera.lastTouchPosition.x < Screen.width/2;
	}
}
