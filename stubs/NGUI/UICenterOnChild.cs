// Stand-in for NGUI's UICenterOnChild: centres the scroll view on a child (at once, no spring),
// with this game's OnCenterChanged callback, mSelectIndex and mTrans (the pages to choose from).
using System.Collections.Generic;
using UnityEngine;

public class UICenterOnChild : MonoBehaviour
{
	public delegate void OnCenterChangedDelegate(GameObject centerObj);

	public OnCenterChangedDelegate OnCenterChanged;
	public int mSelectIndex = 0;
	public List<Transform> mTrans;

	GameObject mCenteredObject;

	public GameObject centeredObject { get { return mCenteredObject; } }

	// Centres on the candidate nearest to the middle of the view.
	public void Recenter()
	{
		UIScrollView sv = NGUITools.FindInParents<UIScrollView>(gameObject);
		if (sv == null) return;
		Vector3 center = ViewCenter(sv);
		Transform closest = null;
		float best = float.MaxValue;
		foreach (Transform t in Candidates())
		{
			float d = (sv.transform.InverseTransformPoint(t.position) - center).sqrMagnitude;
			if (d < best) { best = d; closest = t; }
		}
		if (closest != null) CenterOn(closest);
	}

	public void CenterOn(Transform target)
	{
		if (target == null) return;
		UIScrollView sv = NGUITools.FindInParents<UIScrollView>(gameObject);
		if (sv != null)
		{
			Vector3 offset = sv.transform.InverseTransformPoint(target.position) - ViewCenter(sv);
			offset.z = 0f;
			sv.MoveRelative(-offset);
		}
		mCenteredObject = target.gameObject;
		if (OnCenterChanged != null) OnCenterChanged(mCenteredObject);
	}

	List<Transform> Candidates()
	{
		if (mTrans != null && mTrans.Count > 0) return mTrans;
		List<Transform> list = new List<Transform>();
		Transform trans = transform;
		for (int i = 0; i < trans.childCount; ++i)
		{
			Transform t = trans.GetChild(i);
			if (t.gameObject.activeInHierarchy) list.Add(t);
		}
		return list;
	}

	static Vector3 ViewCenter(UIScrollView sv)
	{
		UIPanel p = sv.panel;
		if (p == null) return Vector3.zero;
		Vector4 r = p.baseClipRegion;
		Vector2 o = p.clipOffset;
		return new Vector3(r.x + o.x, r.y + o.y, 0f);
	}
}
