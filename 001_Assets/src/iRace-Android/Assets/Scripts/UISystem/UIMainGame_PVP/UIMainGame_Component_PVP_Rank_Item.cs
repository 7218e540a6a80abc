/*
 * A row showing one opponent's name and rank, which slides vertically to a slot that matches that
 * rank relative to the player. InitWithTarget places it at once. After that, Update checks every
 * other frame whether the rank changed; on a change it sets a new target and label, then moves at
 * mMoveSpeed per second and snaps into place once the squared distance drops below 0.1.
 */
using UnityEngine;

public class UIMainGame_Component_PVP_Rank_Item : MonoBehaviour {

	public UILabel mRankLabel;

	public UILabel mNameLabel;

	public float mSpaceDistance;

	public float mMoveSpeed;

	private bool mIsMove;

	private Vector3 mTargetPos;

	private Transform mCurrentTransform;

	private GameCarProperty mPlayerCar;

	private GameCarProperty mTargetCar;

	private Vector3 mStartPos;

	private int mCacheLastRank = -1;

	void Awake()
	{
		mCurrentTransform = transform;
	}


	public void InitWithTarget(GameCarProperty PlayerCar,GameCarProperty TargetCar,Vector3 StartPos){
		mTargetCar = TargetCar;
		mPlayerCar = PlayerCar;
		mStartPos = StartPos;
		mNameLabel.text = mTargetCar.mUserName;
		mCurrentTransform.localPosition = mStartPos - (Vector3.up * mSpaceDistance * GetMoveIndexWithRank());
	}

	/// <summary>
	/// Slots skip the player's own place. An opponent ahead of the player uses its rank minus 1,
	/// and one behind uses its rank minus 2. For a player in 3rd, ranks 1, 2 and 4 give slots 0, 1
	/// and 2, each mSpaceDistance below the previous one.
	/// </summary>
	private int GetMoveIndexWithRank(){
		if(mPlayerCar.mCurrentRankNumber > mTargetCar.mCurrentRankNumber)
		{
			return mTargetCar.mCurrentRankNumber - 1;
		}else{
			return mTargetCar.mCurrentRankNumber - 2;
		}
	}

	public void MoveToTargetPos(Vector3 TargetPos){
		mIsMove = true;
		mTargetPos = TargetPos;
	}


	void Update(){
		// A deactivated target car freezes its row where it is.
		if(mTargetCar == null || !mTargetCar.gameObject.activeSelf)
			return;
		RefreshRank();
		UpdateMove();
	}

	private void RefreshRank(){
		// mCacheLastRank starts at -1, so the first checked frame always sets the target and the
		// label.
		if(Time.frameCount % 2 == 0 && mCacheLastRank != mTargetCar.mCurrentRankNumber)
		{
			mCacheLastRank = mTargetCar.mCurrentRankNumber;
			MoveToTargetPos(mStartPos - (Vector3.up * mSpaceDistance * GetMoveIndexWithRank()));
			mRankLabel.text = OtherTool.ConvertNumberToRankString(mTargetCar.mCurrentRankNumber);
		}
	}

	private void UpdateMove(){
		if(!mIsMove)
			return;
		mCurrentTransform.localPosition = Vector3.MoveTowards(mCurrentTransform.localPosition,mTargetPos,mMoveSpeed * Time.deltaTime);
		if((mCurrentTransform.localPosition - mTargetPos).sqrMagnitude < 0.1f)
		{
			mCurrentTransform.localPosition = mTargetPos;
			mIsMove = false;
		}
	}
}
