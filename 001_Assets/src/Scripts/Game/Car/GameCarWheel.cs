/*
 * Drives one wheel: its own transform takes the steering angle, its first child spins, and while
 * drifting it lays skid marks through the scene's GameCarSkidmarks and shows a hand-brake effect.
 * InitRayPoint must run before SetSkidMarks lays any mark, and InitHandBreakEffect before any
 * effect shows.
 */
using UnityEngine;

public class GameCarWheel : MonoBehaviour
{
    protected GameCarSkidmarks mSkidMarks;

    protected Transform mMoveWheel;
    protected Transform mCurrentTransform;

    private Transform RayPoint = null;
    protected int mLastSkid = -1;

    private EffectCarHandBreak mBreakEffect;
    private Vector3 tmpPos = Vector3.zero;

    System.Collections.Generic.List<Vector3> PosList = new System.Collections.Generic.List<Vector3>();

    private void Awake()
    {
        mCurrentTransform = transform;
        // The wheel needs at least one child; that child is what SetWheelMove spins.
        mMoveWheel = mCurrentTransform.GetChild(0);
    }

    private void Start()
    {
        if (NGUITools.FindInParents<GameCarBase>(gameObject) == null)
        {
            return;
        }
    }

    //初始化轮胎印的射线点
    public void InitRayPoint()
    {
        mSkidMarks = FindObjectOfType(typeof(GameCarSkidmarks)) as GameCarSkidmarks;
        RaycastHit rh;
        if (Physics.Raycast(mCurrentTransform.position, Vector3.down, out rh, float.PositiveInfinity, 1 << LayerMask.NameToLayer("Road")))
        {
            // The marker is parented to the wheel so it follows it, placed 0.1 above the road
            // found straight below; with no road below, a fixed local offset of 1.26 down is used
            // instead.
            RayPoint = new GameObject().transform;
            OtherTool.FixTransformParent(transform, RayPoint);
            RayPoint.position = rh.point + Vector3.up * 0.1f;
        }
        else
        {
            RayPoint = new GameObject().transform;
            OtherTool.FixTransformParent(transform, RayPoint);
            RayPoint.localPosition = new Vector3(0, -1.26f, 0f);
            LogManager.Log("Cant RayCast SkidMarks");
        }
    }

    public void InitHandBreakEffect(int TargetQuality)
    {
        mBreakEffect = (Instantiate(ResourcesManager.Singleton().LoadGameEffectObj("Game_HandBreakEffect")) as GameObject).GetComponent<EffectCarHandBreak>();
        OtherTool.FixTransformParent(transform, mBreakEffect.transform);
        mBreakEffect.name = "Game_HandBreakEffect";
        mBreakEffect.SetEmitRate(TargetQuality);
    }

    //设置车轮转向
    public void SetWheelRotate(float Angle)
    {
        mCurrentTransform.localEulerAngles = new Vector3(0, Angle, 0);
    }
    //设置车轮转动
    public void SetWheelMove(float Move)
    {
        mMoveWheel.Rotate(Vector3.left * Move);
    }

    /// <summary>
    /// 漂移时产生轮胎印和特效
    /// </summary>
    /// <param name="Intensity">漂移的系数</param>
    /// <param name="BreakEffectForward">特效方向向量</param>
    public void SetSkidMarks(float Intensity, Vector3 BreakEffectForward)
    {
        if (mSkidMarks == null)
        {
            return;
        }

        if (RayPoint == null)
        {
            Debug.LogError("RayPoint == null,name:" + name);
            return;
        }

        // A segment is added only after the marker has moved more than 1 unit since the last one;
        // mLastSkid carries the previous segment index into the next call, and the mark's
        // intensity is lowered by 0.1.
        if ((tmpPos - RayPoint.position).sqrMagnitude > 1)
        {
            mLastSkid = mSkidMarks.AddSkidMark((RayPoint.position), Vector3.up,
            Intensity - 0.1f, mLastSkid);
            tmpPos = RayPoint.position;
        }

        if (mBreakEffect == null)
        {
            return;
        }

        // The effect shows only above 0.3, placed at the marker and facing along
        // BreakEffectForward.
        if (Intensity > 0.3f)
        {
            mBreakEffect.ShowBreakEffect(Intensity);
            mBreakEffect.transform.position = RayPoint.position;
            mBreakEffect.transform.LookAt(mBreakEffect.transform.position + BreakEffectForward);
        }
        else
        {
            mBreakEffect.StopBreakEffect();
        }
    }

    //清理掉转向过程中产生的轮胎印，设计目的在于转弯时保证轮胎印的线条整体性
    public void ClearSkildMarks()
    {
        // The next AddSkidMark call then receives -1 instead of the previous segment index.
        mLastSkid = -1;
        if (mBreakEffect != null)
        {
            mBreakEffect.StopBreakEffect();
        }
    }

    void OnDrawGizmos()
    {
    }

}
