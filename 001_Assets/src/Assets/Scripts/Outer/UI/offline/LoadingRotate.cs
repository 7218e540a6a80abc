/*
 * Animates a loading overlay: a fake progress percent that slows as it rises, a spinning target,
 * and a row of dots whose highlight steps along. Everything resets while the parent camera is
 * disabled.
 */
using System;

public class LoadingRotate : Controller
{
    private UnityEngine.Camera m_pCurrentCamera;

    public float RotateSpeed;
    public UnityEngine.Transform CurrentRotateTarget;

    public UILabel mPercentLabel;
    public UISprite[] PointList;

    public float mAddPercentSpeed;

    private UIPanel mCachePanel;
    private float mCachePercent;

    //将要高亮的点下标
    private int CurrentLightPoint = 0;
    //缓存上次高亮的点
    private int cacheIndex = -1;
	
	void Start ()
    {
        mCachePanel = this.gameObject.GetComponent<UIPanel>();
        // Requires the direct parent to carry a Camera; Update reads it every frame.
        m_pCurrentCamera = gameObject.transform.parent.GetComponent<UnityEngine.Camera>();
	}

    /// <summary>
    /// 初始化
    /// </summary>
    private void OnEnable()
    {
        // Starts each showing at a random whole percent from 0 to 9.
        mCachePercent = UnityEngine.Random.Range(0, 10);
    }
	/// <summary>
	/// 轮回停顿
	/// </summary>
	void Update ()
	{
	    if (m_pCurrentCamera.enabled==false)
	    {
	        // Resets the progress and dims every dot, since index -1 matches none, so the next
	        // showing starts fresh.
	        mCachePercent = 0f;
            CurrentLightPoint = 0;
            SetHightLightPoint(-1);
            return;
	    }
        else
        {
            // The increment shrinks as the percent rises. With mAddPercentSpeed 2 at 60 % it adds
            // 1. The 120 divisor never reaches zero below 100, so the clamp caps the value at 100.
            mCachePercent += mAddPercentSpeed * (1 - mCachePercent / 120f);
            if(mCachePercent>100f) mCachePercent = 100f;

            //设置Label信息
            mPercentLabel.text = ((int)mCachePercent).ToString() + "%";

            // Rotates only on even frames, halving the effective spin rate.
            if (UnityEngine.Time.frameCount % 2 == 0)
            {
                CurrentRotateTarget.eulerAngles += new UnityEngine.Vector3(0, 0,RotateSpeed);
            }
            // The highlight advances on every frame where the whole percent is a multiple of 4.
            // Held at 100, it therefore steps on every frame.
            if ((int)mCachePercent % 4 == 0)
            {
                SetHightLightPoint(CurrentLightPoint % PointList.Length);
                CurrentLightPoint++;
            }
        }
	}

    /// <summary>
    /// 设置点亮点
    /// </summary>
    /// <param name="TargetIndex">Target index.</param>
    private void SetHightLightPoint(int TargetIndex)
    {
        // Skips the recolouring when the index has not changed. The target dot gets alpha 1 and
        // the others 0.5.
        if (cacheIndex == TargetIndex)
        {
            return;
        }
        cacheIndex=TargetIndex;
        for (int i = 0; i < PointList.Length; i++)
        {
            if (TargetIndex==i)
            {
                PointList[i].color = new UnityEngine.Color(PointList[i].color.r, PointList[i].color.g, PointList[i].color.b, 1);
            }
            else
            {
                PointList[i].color = new UnityEngine.Color(PointList[i].color.r, PointList[i].color.g, PointList[i].color.b, 0.5f);
            }
        }
    }
}
