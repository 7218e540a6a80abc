// Stand-in for iTween (Pixelplacement): MoveTo/ScaleTo/ScaleFrom as a component that moves its
// object over the frames with the named easing and sends the oncomplete/onstart/onupdate messages;
// PointOnPath (Catmull-Rom through the path, as iTween) and the DrawPath/DrawLine gizmos.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { easeInQuad, easeOutQuad, easeInOutQuad, easeInCubic, easeOutCubic, easeInOutCubic, easeInQuart, easeOutQuart, easeInOutQuart, easeInQuint, easeOutQuint, easeInOutQuint, easeInSine, easeOutSine, easeInOutSine, easeInExpo, easeOutExpo, easeInOutExpo, easeInCirc, easeOutCirc, easeInOutCirc, linear, spring, easeInBounce, easeOutBounce, easeInOutBounce, easeInBack, easeOutBack, easeInOutBack, easeInElastic, easeOutElastic, easeInOutElastic, punch }
	public enum LoopType { none, loop, pingPong }

	Hashtable mArgs;
	bool mScale;
	Vector3[] mPath;	// the points moved through (two for a straight move)
	float mTime;
	float mDelay;
	float mElapsed;
	bool mStarted;
	EaseType mEase = EaseType.easeOutExpo;
	LoopType mLoop = LoopType.none;
	bool mOrientToPath;

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Launch(target, args, false);
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Launch(target, args, true);
	}

	// Sets the scale to the given one at once and returns to the current scale over time seconds.
	public static void ScaleFrom(GameObject target, Vector3 scale, float time)
	{
		Vector3 end = target.transform.localScale;
		target.transform.localScale = scale;
		Hashtable args = new Hashtable();
		args["scale"] = end;
		args["time"] = time;
		Launch(target, args, true);
	}

	static void Launch(GameObject target, Hashtable args, bool scale)
	{
		Hashtable lower = new Hashtable();
		foreach (DictionaryEntry e in args) lower[e.Key.ToString().ToLowerInvariant()] = e.Value;
		// Each call adds one more component; iTween instead stops an earlier conflicting tween of
		// the same kind on the target.
		iTween tween = target.AddComponent<iTween>();
		tween.mArgs = lower;
		tween.mScale = scale;
	}

	void Start()
	{
		mDelay = ReadFloat("delay", 0f);
		// Only the enum is cast here; iTween also takes the ease type as a string name, which
		// throws here.
		if (mArgs.Contains("easetype")) mEase = (EaseType)mArgs["easetype"];
		if (mArgs.Contains("looptype")) mLoop = (LoopType)mArgs["looptype"];
		mOrientToPath = mArgs.Contains("orienttopath") && (bool)mArgs["orienttopath"];
	}

	void Begin()
	{
		// The islocal argument is ignored: moves use world position, while iTween moves
		// localPosition when islocal is true.
		Vector3 from = mScale ? transform.localScale : transform.position;
		if (mScale)
		{
			object s = mArgs["scale"];
			mPath = new Vector3[] { from, s is Transform ? ((Transform)s).localScale : (Vector3)s };
		}
		else if (mArgs.Contains("path"))
		{
			Vector3[] path = mArgs["path"] as Vector3[];
			if (path == null)
			{
				Transform[] ts = (Transform[])mArgs["path"];
				path = new Vector3[ts.Length];
				for (int i = 0; i < ts.Length; ++i) path[i] = ts[i].position;
			}
			mPath = new Vector3[path.Length + 1];
			mPath[0] = from;
			System.Array.Copy(path, 0, mPath, 1, path.Length);
		}
		else
		{
			object p = mArgs["position"];
			mPath = new Vector3[] { from, p is Transform ? ((Transform)p).position : (Vector3)p };
		}
		if (mArgs.Contains("speed"))
		{
			float length = 0f;
			for (int i = 1; i < mPath.Length; ++i) length += (mPath[i] - mPath[i - 1]).magnitude;
			float speed = ReadFloat("speed", 1f);
			mTime = speed > 0f ? length / speed : 0f;
		}
		else mTime = ReadFloat("time", 1f);
		Callback("onstart");
	}

	void Update()
	{
		if (mDelay > 0f)
		{
			mDelay -= Time.deltaTime;
			return;
		}
		if (!mStarted)
		{
			mStarted = true;
			Begin();
		}
		mElapsed += Time.deltaTime;
		float t = mTime > 0f ? Mathf.Clamp01(mElapsed / mTime) : 1f;
		if (mLoop == LoopType.pingPong && (int)(mElapsed / Mathf.Max(mTime, 0.0001f)) % 2 == 1) t = 1f - t;
		Apply(Ease(t));
		Callback("onupdate");
		if (mElapsed >= mTime)
		{
			if (mLoop == LoopType.none)
			{
				Apply(1f);
				Callback("oncomplete");
				Destroy(this);
			}
			else if (mLoop == LoopType.loop) mElapsed = 0f;
		}
	}

	void Apply(float t)
	{
		Vector3 p = mPath.Length == 2 ? mPath[0] + (mPath[1] - mPath[0]) * t : PointOnPath(mPath, t);
		if (mScale) transform.localScale = p;
		else
		{
			if (mOrientToPath && mPath.Length > 1) transform.LookAt(mPath.Length == 2 ? mPath[1] : PointOnPath(mPath, Mathf.Min(1f, t + 0.01f)));
			transform.position = p;
		}
	}

	float Ease(float t)
	{
		switch (mEase)
		{
			case EaseType.linear: return t;
			case EaseType.easeInSine: return 1f - Mathf.Cos(t * Mathf.PI / 2f);
			case EaseType.easeOutSine: return Mathf.Sin(t * Mathf.PI / 2f);
			case EaseType.easeInOutSine: return -0.5f * (Mathf.Cos(Mathf.PI * t) - 1f);
			case EaseType.easeInQuint: return t * t * t * t * t;
			case EaseType.easeInCirc: return 1f - Mathf.Sqrt(1f - t * t);
			case EaseType.easeOutExpo: return t >= 1f ? 1f : 1f - Mathf.Pow(2f, -10f * t);
			// Every other ease type moves linearly here; iTween computes its own curve for each,
			// from quad to elastic, bounce, spring and punch.
			default: return t;
		}
	}

	float ReadFloat(string key, float def)
	{
		if (!mArgs.Contains(key)) return def;
		return System.Convert.ToSingle(mArgs[key]);
	}

	void Callback(string name)
	{
		if (!mArgs.Contains(name)) return;
		// Only a method name is taken here; iTween also accepts a System.Action<object> as the
		// callback.
		string method = mArgs[name] as string;
		if (string.IsNullOrEmpty(method)) return;
		GameObject target = mArgs.Contains(name + "target") ? (GameObject)mArgs[name + "target"] : gameObject;
		if (mArgs.Contains(name + "params")) target.SendMessage(method, mArgs[name + "params"], SendMessageOptions.DontRequireReceiver);
		else target.SendMessage(method, SendMessageOptions.DontRequireReceiver);
	}

	public static Vector3 PointOnPath(Transform[] path, float percent)
	{
		Vector3[] points = new Vector3[path.Length];
		for (int i = 0; i < path.Length; ++i) points[i] = path[i].position;
		return PointOnPath(points, percent);
	}

	// Catmull-Rom spline through the points, with the ends mirrored, as iTween.
	public static Vector3 PointOnPath(Vector3[] path, float percent)
	{
		Vector3[] pts = new Vector3[path.Length + 2];
		System.Array.Copy(path, 0, pts, 1, path.Length);
		pts[0] = pts[1] + (pts[1] - pts[2]);
		pts[pts.Length - 1] = pts[pts.Length - 2] + (pts[pts.Length - 2] - pts[pts.Length - 3]);
		if (pts[1] == pts[pts.Length - 2])
		{
			pts[0] = pts[pts.Length - 3];
			pts[pts.Length - 1] = pts[2];
		}
		int numSections = pts.Length - 3;
		int currPt = Mathf.Min(Mathf.FloorToInt(percent * numSections), numSections - 1);
		float u = percent * numSections - currPt;
		Vector3 a = pts[currPt], b = pts[currPt + 1], c = pts[currPt + 2], d = pts[currPt + 3];
		return 0.5f * ((-a + 3f * b - 3f * c + d) * (u * u * u) + (2f * a - 5f * b + 4f * c - d) * (u * u) + (-a + c) * u + 2f * b);
	}

	public static void DrawPath(Transform[] path)
	{
		Vector3[] points = new Vector3[path.Length];
		for (int i = 0; i < path.Length; ++i) points[i] = path[i].position;
		DrawPath(points);
	}

	public static void DrawPath(Vector3[] path)
	{
		if (path.Length < 2) return;
		Vector3 prev = PointOnPath(path, 0f);
		int steps = path.Length * 20;
		for (int i = 1; i <= steps; ++i)
		{
			Vector3 p = PointOnPath(path, (float)i / steps);
			Gizmos.DrawLine(prev, p);
			prev = p;
		}
	}

	public static void DrawLine(Vector3[] line)
	{
		for (int i = 1; i < line.Length; ++i) Gizmos.DrawLine(line[i - 1], line[i]);
	}
}
