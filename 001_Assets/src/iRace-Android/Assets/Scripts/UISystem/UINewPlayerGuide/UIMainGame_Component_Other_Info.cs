/*
 * Marker for another car that slides sideways along the bottom of the view toward that car's
 * direction relative to the player, labelled with its rank, name and distance gap. InitWithPlayer
 * and InitWithCar must both run before Update does anything. InitWithCar shows the user name in
 * PVP and the configured car name otherwise. On odd frames only, Update projects the target's
 * bearing into an x offset, clamps it and eases toward it. Colors come from tables indexed by each
 * 50 units of distance gap.
 */
using UnityEngine;

public class UIMainGame_Component_Other_Info : MonoBehaviour {
	//最前排显示的距离
	public UILabel mDistanceLabel;
	//排名
	public UILabel mRankLabel;
	//名字
	public UILabel mNameLabel;
	//背面色块
	public UISprite mRankIcon;
	//主显示Panel
	public UIPanel mPanel;
	//Icon颜色
	public Color[] mRankColor;
	public Color[] mRankFontColor;
	//上一次的屏幕配置
	private float mCacheAspect;
	private float mCacheCameraWidth;
	private float mCacheCameraHeight;


	void Awake(){
		mRankLabel.text = "012345789";
		mDistanceLabel.text = "0123456789";
	}

	#region Init

	public void InitWithPlayer (GameCarPlayer TargetPlayer) {
		mPlayer = TargetPlayer;
	}

	public void InitWithCar (GameCarPathNode TargetCar , bool IsPVP) {
		mNameLabel.text = IsPVP ? TargetCar.mUserName : TargetCar.mParameter.m_Info.Name;
		mTarget = TargetCar;
		IsInit = true;
	}

	public void SetShowInfo(int RankInfo,int RankRangeInfo,float DistanceInfo)
	{
		mRankLabel.text = RankInfo.ToString();
		// The gap is bucketed in steps of 50, so 120 gives index 2. Indexes past either end of the
		// table clamp to its first or last color, so a gap of -120 uses the first color.
		mRankIcon.color = GetColor((int)(DistanceInfo / 50));
		mDistanceLabel.text = ((int)DistanceInfo).ToString() + "m";
		mDistanceLabel.color = GetFontColor((int)(DistanceInfo / 50));
		// Panels for cars ranked closer to the player draw above farther ones: a rank difference
		// of 1 gives depth 7, and 3 gives depth 5.
		mPanel.depth = 8-RankRangeInfo;
	}

	private Color GetColor(int RankInfo)
	{
		if(RankInfo >= mRankColor.Length)
		{
			return mRankColor[mRankColor.Length - 1];
		}
		if(RankInfo < 0)
		{
			return mRankColor[0];
		}
		return mRankColor[RankInfo];
	}
	
	private Color GetFontColor(int RankInfo)
	{
		if(RankInfo >= mRankFontColor.Length)
		{
			return mRankFontColor[mRankFontColor.Length - 1];
		}
		if(RankInfo < 0)
		{
			return mRankFontColor[0];
		}
		return mRankFontColor[RankInfo];
	}
	#endregion

	// Use this for initialization
	void Start () {
		mCacheBottomPos = transform.parent;
		mCurrentTransform = transform;
		mCacheAspect = Camera.main.aspect;
		mCacheCameraWidth = Camera.main.pixelWidth;
		mCacheCameraHeight = Camera.main.pixelHeight; 
	}

	private Transform mCacheBottomPos;

	// Update is called once per frame
	void Update () {
		if(mTarget == null || mPlayer == null || Time.frameCount % 2 ==0)
			return;
		Vector3 mPlayerForward = -mPlayer.GetCenterDirtector();
		Vector3 mLength = mTarget.transform.position - mPlayer.transform.position;
		// The offset from player to target becomes a normalized direction relative to the player's
		// forward, which is the negated center direction. Its x is then scaled by the parent's
		// local y over the direction's z, like a perspective projection onto that line, and
		// multiplied by the aspect ratio.
		mLength = OtherTool.RotateVector3(Vector3.back,OtherTool.GetAngle(mPlayerForward,mLength)).normalized;
		Vector2 mLength_V2 =	new Vector2(mLength.x,mLength.z);
		float mLocalX = mLength_V2.x * (mCacheBottomPos.localPosition.y/mLength_V2.y) * mCacheAspect;
		// Limits x to 80% of height times aspect, which equals 80% of the camera's pixel width; at
		// 1280x720 that is ±1024.
		if(Mathf.Abs(mLocalX) > mCacheAspect * mCacheCameraHeight * 0.8f)
		{
			mLocalX = mLocalX < 0 ? -mCacheAspect * mCacheCameraHeight * 0.8f : mCacheAspect * mCacheCameraHeight * 0.8f;
		}
		// Using Time.deltaTime as the lerp factor covers only part of the gap on each update,
		// which smooths the slide.
		mCurrentTransform.localPosition = Vector3.Lerp(mCurrentTransform.localPosition,new Vector3(mLocalX,0,0),Time.deltaTime);
		SetShowInfo(mTarget.mCurrentRankNumber,
		            mTarget.mCurrentRankNumber - mPlayer.mCurrentRankNumber,
		            mPlayer.GetAllDistance() - mTarget.GetAllDistance());
	}

	private Transform mCurrentTransform;
	public GameCarPathNode mTarget;
	public GameCarPlayer mPlayer;
	
	private bool IsInit = false;
}
