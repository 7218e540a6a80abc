/*
 * Active points task tab. Awake binds the base config; Start creates one UIActivityActiveItem per
 * configured task inside the scroll view grid. A debug OnGUI panel can send test active values.
 */
using UnityEngine;

public class UIActivityActive : UIActivityBase
{

	public UIGrid InitTargetNode;
	public GameObject ActiveItemPrefab;
	private string MainType ="0";
	private string Value = "0";

	private bool mIsInit = false;

	void Awake()
	{
		act_id=EventConst.Const.ACTIVE;
		// Calls the base Init explicitly, because this class declares its own Init, which Start
		// calls.
		base.Init();
	}
	// Use this for initialization
	void Start()
	{
		Init();
	}

	public void Init()
	{
		// mIsInit makes repeated calls no-ops, so the rows are built once.
		if (mIsInit) return;
		mIsInit = true;

		int Num = DataConfigActive.Singleton().GetActiveCount();
		for (uint i = 0; i < Num; ++i)
		{
			Transform mNodeTransform = (Instantiate(ActiveItemPrefab) as GameObject).transform;
			OtherTool.FixTransformParent(InitTargetNode.transform, mNodeTransform);
			// Task IDs are 1-based: row i gets ID i + 1.
			mNodeTransform.GetComponent<UIActivityActiveItem>().InitWithID(i + 1);
			mNodeTransform.name = "Task_" + i;
		}
		InitTargetNode.Reposition();
		// Assumes the grid's parent holds a UIScrollView. The view is reset after the rows are
		// laid out.
		InitTargetNode.transform.parent.GetComponent<UIScrollView>().ResetPosition();
	}

	void OnGUI()
	{
		// Drawn only in debug or logging builds. Both fields are parsed as uint when Send is
		// pressed.
		if (GlobalConst.IsDebugResult || LogManager.IsLog)
		{
			MainType = GUI.TextField(new Rect(0f, 0f, 60f, 30f), MainType.ToString());
			Value = GUI.TextField(new Rect(0f, 65, 60f, 30f), Value.ToString());
			if (GUI.Button(new Rect(0f, 130f, 60f, 30f), "Send"))
			{
				ActivityActiveDataManager.Singleton().SendTestActiveInfo(uint.Parse(MainType), uint.Parse(Value));
			}
		}
	}
}
