/*
 * Static helpers for Unity scene work: recursive layer assignment and name or component searches
 * over Transform hierarchies, reparenting with a reset local pose, XZ-plane rotation and signed
 * angles, parsing of delimited strings into numbers or a Vector3, screen size in inches derived
 * from DPI, time and rank text formatting, and NGUI-style hex color tags. All members are static.
 * FixTransformParent relies on SetLayer, the screen-size methods all divide by GetScreenDpi, and
 * every color overload ends in ConvertByteValueToX and ConvertBitToX.
 */
using UnityEngine;
using System.Collections.Generic;

public class OtherTool : MonoBehaviour 
{
    /// <summary>
    /// Sets the layer on the object and then recurses depth-first into every descendant, so the
    /// whole subtree ends up on nLayer.
    /// </summary>
    public static void SetLayer(GameObject pObject,int nLayer)
    {
        pObject.layer = nLayer;
        for (int i = 0; i < pObject.transform.childCount; i++)
        {
            Transform t = pObject.transform.GetChild(i);
            SetLayer(t.gameObject, nLayer);
        }
    }

	/// <summary>
	/// Gets the target UI camera.
	/// </summary>
	/// <returns>The target camera.</returns>
	/// <param name="pObject">Target Object.</param>
	public static Camera GetTargetUICamera(Transform pObject)
	{	
		// Returns the first camera in Camera.allCameras order whose culling mask already contains
		// this object's layer bit (OR-ing the bit in leaves the mask unchanged), or null if no
		// camera renders that layer.
		foreach(Camera _pCamera in Camera.allCameras)
		{
			if(_pCamera.cullingMask == (_pCamera.cullingMask | (1 << pObject.gameObject.layer)))
			{
				return _pCamera;
			}	
		}
		return null;
	}
    /// <summary>
    /// 获得第一个指定名称的Child
    /// </summary>
    /// <param name="Name"></param>
    /// <param name="Target"></param>
    /// <returns></returns>
    public static Transform GetChildWithName(string Name,Transform Target)
    {
        // Depth-first, pre-order search that also tests Target itself, so the first match in
        // hierarchy order wins and null means no node in the subtree has that name.
        if (Target.name == Name)
        {
            return Target;
        }
        for (int i = 0; i < Target.childCount;i++ )
        {
            Transform ChildTarget = GetChildWithName(Name, Target.GetChild(i));
            if (ChildTarget != null)
            {
                return ChildTarget;
            }
        }
        return null;
    }

    /// <summary>
    /// 获得指定名称的所有Child
    /// </summary>
    /// <param name="Name"></param>
    /// <param name="Target"></param>
    /// <returns></returns>
    public static void GetChildWithNameOutList(string Name, Transform Target,ref List<Transform> transList)
    {
        // Appends every match in the subtree, Target included, in pre-order; the list is not
        // cleared first, so results add to whatever the caller passed in.
        if (Target.name == Name)
        {
            transList.Add(Target);
        }
        for (int i = 0; i < Target.childCount; i++)
        {
            GetChildWithNameOutList(Name, Target.GetChild(i), ref transList);
        }
    }

    #region 向量计算

    /// <summary>
    /// Rotates the X and Z components about the Y axis; the result's Y is always 0. Example:
    /// (1,0,0) at 90 degrees gives x = 0 and z = -1, the same direction Quaternion.Euler(0,90,0)
    /// produces in Unity.
    /// </summary>
    public static Vector3 RotateVector3(Vector3 Target, float Angle)
    {
        if (Angle < 0)
        {
            Angle = 360 + Angle;
        }
        Vector3 Result = new Vector3();
        Result.x  = Target.x * Mathf.Cos(Mathf.Deg2Rad * Angle) + Target.z * Mathf.Sin(Mathf.Deg2Rad * Angle);
        Result.z  = -Target.x * Mathf.Sin(Mathf.Deg2Rad * Angle) + Target.z * Mathf.Cos(Mathf.Deg2Rad * Angle);
        return Result;
    }
    #endregion

    /// <summary>
    /// 将一个Transform 附加到另一个上
    /// </summary>
    /// <param name="Parent"></param>
    /// <param name="Target"></param>
    public static void FixTransformParent(Transform Parent,Transform Target)
    {
        // Assigning parent keeps the world pose, so the three resets below are what snap Target
        // onto the parent's origin with identity rotation and unit scale.
        Target.parent = Parent;
        // The whole Target subtree takes the parent's layer, so cameras that cull by layer treat
        // it like the parent.
        SetLayer(Target.gameObject, Parent.gameObject.layer);
        Target.localPosition = Vector3.zero;
        Target.localEulerAngles = Vector3.zero;
        Target.localScale = Vector3.one;
    }
    /// <summary>
    /// 将一个Transform 附加到另一个上
    /// </summary>
    /// <param name="Parent"></param>
    /// <param name="Target"></param>
    public static void FixTransformParentWithOutLayer(Transform Parent, Transform Target)
    {
        // Same reparent and local reset as FixTransformParent, but every layer in the Target
        // subtree is left as it was.
        Target.parent = Parent;
        Target.localPosition = Vector3.zero;
        Target.localEulerAngles = Vector3.zero;
        Target.localScale = Vector3.one;
    }

    /// <summary>
    /// 将一个指定分隔符的字符串拆分为数组
    /// </summary>
    /// <param name="TargetStr"></param>
    /// <param name="TargetSplit"></param>
    /// <returns></returns>
	public static float[] SplitToFloat(string TargetStr, char TargetSplit)
    {
        string[] Temp = TargetStr.Split(TargetSplit);
        List<float> Rank = new List<float>();
        for (int i = 0; i < Temp.Length; i++)
        {
            // Invariant culture keeps "1.5" parsing the same on devices whose locale uses a comma;
            // an empty or non-numeric piece, such as one from a trailing separator, throws
            // FormatException.
            Rank.Add(float.Parse(Temp[i], System.Globalization.CultureInfo.InvariantCulture));
        }
        return Rank.ToArray();
    }

    /// <summary>
    /// 将一个指定分隔符的字符串拆分为数组
    /// </summary>
    /// <param name="TargetStr"></param>
    /// <param name="TargetSplit"></param>
    /// <returns></returns>
    public static Vector3 SplitToVector3(string TargetStr, char TargetSplit)
    {
        Vector3 Resutl = Vector3.zero;
        string[] Temp = TargetStr.Split(TargetSplit);
        // Fewer than three pieces returns Vector3.zero; pieces after the third are ignored, so
        // "1,2,3,4" gives (1,2,3).
        if (Temp.Length>=3)
        {
            Resutl = new Vector3(float.Parse(Temp[0], System.Globalization.CultureInfo.InvariantCulture), float.Parse(Temp[1], System.Globalization.CultureInfo.InvariantCulture), float.Parse(Temp[2], System.Globalization.CultureInfo.InvariantCulture));
        }
        return Resutl;
    }

    /// <summary>
    /// 将一个指定分隔符的字符串拆分为数组
    /// </summary>
    /// <param name="TargetStr"></param>
    /// <param name="TargetSplit"></param>
    /// <returns></returns>
    public static uint[] SplitToUInt(string TargetStr, char TargetSplit)
    {
        string[] Temp = TargetStr.Split(TargetSplit);
        List<uint> Rank = new List<uint>();
        for (int i = 0; i < Temp.Length; i++)
        {
            // Parsed with the current culture; a negative, empty or non-numeric piece throws.
            Rank.Add(uint.Parse(Temp[i]));
        }
        return Rank.ToArray();
    }

    /// <summary>
    /// 将一个指定分隔符的字符串拆分为数组
    /// </summary>
    /// <param name="TargetStr"></param>
    /// <param name="TargetSplit"></param>
    /// <returns></returns>
    public static int[] SplitToInt(string TargetStr, char TargetSplit)
    {
        string[] Temp = TargetStr.Split(TargetSplit);
        List<int> Rank = new List<int>();
        for (int i = 0; i < Temp.Length; i++)
        {
            // Parsed with the current culture; an empty or non-numeric piece throws.
            Rank.Add(int.Parse(Temp[i]));
        }
        return Rank.ToArray();
    }


	/// <summary>
	/// 将一个指定分隔符的字符串拆分为字符串数组
	/// </summary>
	/// <param name="temp"></param>
	/// <param name="pp"></param>
	/// <returns></returns>
	public static string[] SplitToString(string temp, char pp)
	{
		string[] Temp = temp.Split(pp);
		return Temp;
	}
    /// <summary>
    /// 获得二维坐标向量之间的角度
    /// </summary>
    /// <param name="One"></param>
    /// <param name="Other"></param>
    /// <returns></returns>
    public static float GetAngle(Vector3 One,Vector3 Other)
    {
        // Vector3.Angle is unsigned (0 to 180), and the Y of the cross product supplies the sign.
        // Example: One=(0,0,1), Other=(1,0,0) gives cross.y = 1, so +90; swapping them gives -90.
        float Temp = Vector3.Cross(One, Other).y > 0 ? Vector3.Angle(One, Other) : -Vector3.Angle(One, Other);
        return Temp;
    }

    public static float GetPositiveAngle(Vector3 One, Vector3 Other)
    {
        // Maps the same turn into 0 to 360: a negative-side angle of 90 becomes 270. Parallel
        // vectors have cross.y = 0, so identical directions return 360, not 0.
        float Temp = Vector3.Cross(One, Other).y > 0 ? Vector3.Angle(One, Other) : 360 - Vector3.Angle(One, Other);
        return Temp;
    }

    public static float TrueAngle(float vAngle)
    {
        return vAngle;
    }
    /// <summary>
    /// 返回屏幕的宽度
    /// </summary>
    /// <returns></returns>
    public static float ScreenGeometryWidth()
    {
        // Screen.currentResolution is the display's pixel size, and dividing by DPI gives inches;
        // for example 1920 px at the fallback 96 DPI is 20.0. The result is rounded to two
        // decimals.
        float Result = Screen.currentResolution.width/GetScreenDpi();
        return (float)System.Math.Round(Result,2);
    }
    /// <summary>
    /// 返回屏幕的高度
    /// </summary>
    /// <returns></returns>
    public static float ScreenGeometryHeight()
    {
        float Result = Screen.currentResolution.height / GetScreenDpi();
        return (float)System.Math.Round(Result, 2);
    }
    /// <summary>
    /// 返回屏幕的对角线
    /// </summary>
    /// <returns></returns>
    public static float ScreenGeometryDiagonal()
    {
        float WidthScreen = ScreenGeometryWidth();
        float HeightScreen = ScreenGeometryHeight();
        // Pythagoras over the two rounded sides; for example 3.00 by 4.00 inches gives 5.
        float Result = Mathf.Sqrt(WidthScreen * WidthScreen + HeightScreen * HeightScreen);
        return Result;
    }
    public static Vector3 ConvertVector3To2(Vector3 Target)
    {
        // Drops height so that distances and angles are measured in the XZ plane.
        return new Vector3(Target.x,0,Target.z);
    }
    /// <summary>
    /// 数值转化为显示的时间
    /// </summary>
    /// <param name="time"></param>
    public static string intToDataTimeStr(int time)
    {               
        if (time < 0)
        {
            time = 0;
        }
        int HourTotal = 0;
        int MinuteTotal = 0;
        int SecondTotal = 0;
        // The input is read as total minutes times 100 plus seconds: for 12345, time/100 = 123
        // minutes, which gives 2 hours and 3 minutes, and time%100 = 45 seconds, producing
        // "02:03:45".
        HourTotal = time / 100 / 60;
        MinuteTotal = time / 100 % 60;
        SecondTotal = time % 100;
        string TimeStr = string.Empty;
        if (HourTotal > 0)
        {
            if (HourTotal < 10)
            {
                TimeStr = "0" + HourTotal.ToString() + ":";
            }
            else
            {
                TimeStr = HourTotal.ToString() + ":";
            }
        }
        else
        {
            TimeStr = "00:";
        }
        if (MinuteTotal > 0)
        {
            if (MinuteTotal < 10)
            {
                TimeStr += "0" + MinuteTotal.ToString() + ":";
            }
            else
            {
                TimeStr += MinuteTotal.ToString() + ":";
            }
        }
        else
        {
            TimeStr += "00:";
        }
        // Seconds always take two digits; the hour and minute fields are padded the same way
        // above, except that a value of 100 or more is printed in full.
        if (SecondTotal < 10)
        {
            TimeStr += "0" + SecondTotal.ToString();
        }
        else
        {
            TimeStr += SecondTotal.ToString();
        }
        return TimeStr;
    }
    /// <summary>
    /// 将一个Color转换为NGUIColor字符串
    /// </summary>
    /// <param name="TargetColor"></param>
    /// <returns></returns>
    public static string ConvertColorToNGUIColor(Color TargetColor)
    {
        // Each 0–1 channel is scaled to 0–255 and truncated by the int cast in the overload, so
        // 0.5 gives 127 and becomes "7F".
        return ConvertColorToNGUIColor(TargetColor.r * 255, TargetColor.g * 255, TargetColor.b * 255, TargetColor.a * 255);
    }
    /// <summary>
    /// 将一个Color转换为不带Alpha的NGUIColor字符串
    /// </summary>
    /// <param name="TargetColor"></param>
    /// <returns></returns>
    public static string ConvertColorToNGUIColorWithNoAlpha(Color TargetColor)
    {
        return ConvertColorToNGUIColor(TargetColor.r * 255, TargetColor.g * 255, TargetColor.b * 255);
    }
    /// <summary>
    /// 将相应颜色分量转换为NGUIColor字符串
    /// </summary>
    /// <param name="ColorValueR"></param>
    /// <param name="ColorValueG"></param>
    /// <param name="ColorValueB"></param>
    /// <param name="ColorValueA"></param>
    /// <returns></returns>
    public static string ConvertColorToNGUIColor(float ColorValueR,float ColorValueG,float ColorValueB,float ColorValueA)
    {
        // Builds NGUI's inline color tag, with two hex digits per channel in R, G, B, A order;
        // opaque white gives "[FFFFFFFF]".
        return "[" + ConvertByteValueToX((int)ColorValueR) +
                     ConvertByteValueToX((int)ColorValueG) +
                     ConvertByteValueToX((int)ColorValueB) +
                     ConvertByteValueToX((int)ColorValueA) + "]";
    }
    /// <summary>
    /// 将相应颜色分量转换为NGUIColor字符串
    /// </summary>
    /// <param name="ColorValueR"></param>
    /// <param name="ColorValueG"></param>
    /// <param name="ColorValueB"></param>
    /// <returns></returns>
    public static string ConvertColorToNGUIColor(float ColorValueR, float ColorValueG, float ColorValueB)
    {
        return "[" + ConvertByteValueToX((int)ColorValueR) +
                     ConvertByteValueToX((int)ColorValueG) +
                     ConvertByteValueToX((int)ColorValueB) + "]";
    }
    private static string ConvertByteValueToX(int TargetValue)
    {
        // Splits the value into its high and low hex nibbles; for example 200 gives 12 and 8,
        // which become "C8". The two-digit form holds only for values from 0 to 255.
        int LowBit = TargetValue % 16;
        int HighBit = TargetValue / 16;
        return ConvertBitToX(HighBit) + ConvertBitToX(LowBit);
    }

    private static string ConvertBitToX(int TargetValue)
    {
        // Values 10 to 15 become the letters A to F, and any other value is printed in decimal by
        // the default case.
        switch (TargetValue)
        {
            case 10:
                return "A";
            case 11:
                return "B";
            case 12:
                return "C";
            case 13:
                return "D";
            case 14:
                return "E";
            case 15:
                return "F";
            default:
                return TargetValue + "";
        }
    }
    /// <summary>
    /// 在Parent中近距离的查找某个类
    /// </summary>
    /// <param name="TypeName"></param>
    /// <param name="TargetTransform"></param>
    /// <returns></returns>
    public static Component GetComponentInParent(string TypeName, Transform TargetTransform)
    {
        // Checks the current transform and then each ancestor in turn, returning the nearest
        // component whose type name matches, or null once the root has no match.
        if (TargetTransform.GetComponent(TypeName) != null)
        {
            return TargetTransform.GetComponent(TypeName);
        }
        else if (TargetTransform.parent != null)
        {
            return GetComponentInParent(TypeName, TargetTransform.parent);
        }
        return null;
    }

    /// <summary>
    /// 将一个序号转换为可显示的序号
    /// </summary>
    /// <param name="Num"></param>
    /// <returns></returns>
    public static string ConvertNumberToRankString(int Num)
    {
        // Pads single-digit numbers with one leading zero, so 7 becomes "07" while 12 stays "12".
        if (Num < 10)
        {
            return "0" + Num.ToString();
        }
       return Num.ToString();
    }
    /// <summary>
    /// 按最大字节数截断字符串，超出部分以".."代替
    /// </summary>
    public static string GetNewString(string stringValue, int maxByteCount = 10)
    {
        //如果字节比较小是不需要处理字符串的
        if (System.Text.Encoding.Default.GetByteCount(stringValue) <= maxByteCount)
        {
            // Encoding.Default depends on the runtime, so the same text can count as a different
            // number of bytes on different platforms.
            return stringValue;
        }
        string newStr = stringValue;
        //减少遍历
        for (int i = maxByteCount / 2; i < stringValue.Length; i++)
        {
            // Looks for the longest prefix that still fits in maxByteCount bytes while one more
            // character would not; with single-byte text "abcdefghijkl" and a limit of 10, i = 10
            // matches and the result is "abcdefghij..". If no i in the scanned range matches, the
            // string comes back unchanged.
            if (System.Text.Encoding.Default.GetByteCount(stringValue.Substring(0, i)) <= maxByteCount && System.Text.Encoding.Default.GetByteCount(stringValue.Substring(0, i + 1)) > maxByteCount)
            {
                newStr = newStr.Substring(0, i);
                newStr += "..";
                break;
            }
        }
        return newStr;
    }

	/// <summary>
	/// 将一个Color 的颜色值转换为0~1的值
	/// </summary>
	/// <param name="Target"></param>
	/// <returns></returns>
	public static Color ConvertColor32ToColor(Color32 Target)
	{
		// Converts 0–255 byte channels to the 0–1 floats Color uses; 255 maps to 1 and 128 to
		// about 0.502.
		return new Color(Target.r/255f,Target.g/255f,Target.b/255f,Target.a/255f);
	}

    /// <summary>
    /// 由真机和模拟器的情况，获取手机屏幕DPI修正值
    /// </summary>
    public static float GetScreenDpi()
    {
        float dpi = Screen.dpi;
        RuntimePlatform platform = Application.platform;
        // Unity reports 0 when the DPI is unknown, so a fixed value is used instead: 160 on iOS
        // and Android and 96 on every other platform, which keeps the screen-size divisions
        // finite.
        if (dpi == 0)
        {
            dpi = (platform == RuntimePlatform.IPhonePlayer 
                || platform == RuntimePlatform.Android) ? 160 : 96;
        }
        return dpi;
    }
}
