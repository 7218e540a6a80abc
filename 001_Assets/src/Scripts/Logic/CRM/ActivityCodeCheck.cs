/*
 * Checks a 16-character activation code on the client; each failed step shows a tip when showWarn
 * is true and returns false. Characters 1 and 7 hold a hex type, 3 and 5 a hex platform, and 9
 * plus 11 to 15 a hex number. The even positions 0 to 10 must equal a checksum recomputed from
 * those number digits.
 */
using UnityEngine;

public class ActivityCodeCheck : MonoBehaviour {
	static int CODE_LEN = 16;
	static string verification = "a*3";
	/// <summary>
	/// 验证激活码是否符合规则
	/// </summary>
	/// <returns><c>true</c>, if code was checked, <c>false</c> otherwise.</returns>
	/// <param name="code">Code.</param>
	public static bool CheckCode(string code, bool showWarn = true)
	{
		string tmpStr = string.Empty;
		if(code.Length != CODE_LEN)
		{
			if(showWarn)
			{
                tmpStr = "激活码长度不对,请重新输入";
                TipManager.Instance.ShowTip(tmpStr);                
			}
			return false;
		}
		string str_type = code[1].ToString() + code[7].ToString();
		uint codeKey = DataUserManager.Singleton().GetUserInfo().code_key_flag;
		int num_type;
		try
		{
			// Convert.ToInt32 with base 16 throws on any non-hex character, and the catch reports
			// this as a wrong code.
			num_type = System.Convert.ToInt32(str_type, 16);
		}
		catch(System.Exception)
		{
			if(showWarn)
			{
                tmpStr = "激活码不正确,请重新输入";
                TipManager.Instance.ShowTip(tmpStr);
			}
			return false;
		}
		LogManager.Log("str_type=" + str_type + ";num_type=" + num_type + ";codeKey=" + codeKey);
		// The type value is doubled before masking, so type 2 tests mask 4 of code_key_flag; any
		// overlap refuses the code as already claimed.
		if (((num_type << 1) & codeKey) != 0)
		{
			if(showWarn)
			{
                tmpStr = "已经领取过该类型激活码";
                TipManager.Instance.ShowTip(tmpStr);
			}
            return false;
		}

		string str_platform = code[3].ToString() + code[5].ToString();
		uint platformId = DataConfigAppMaster.Singleton().m_Info.GetPlatformID();
		int num_platform;
		try
		{
			num_platform = System.Convert.ToInt32(str_platform, 16);
		}
		catch(System.Exception)
		{
			if(showWarn)
			{
                tmpStr = "激活码不正确,请重新输入";
                TipManager.Instance.ShowTip(tmpStr);
			}
            return false;
		}
		LogManager.Log("str_platform=" + str_platform + ";platformId=" + platformId + ";num_platform=" + num_platform);
		// Type 3 passes for any platform, and platform 0 passes for any type.
		if (num_type != 3 && num_platform != platformId && num_platform != 0)
		{
			if(showWarn)
			{
                tmpStr = "激活码不正确,请重新输入";
                TipManager.Instance.ShowTip(tmpStr);
			}
            return false;
		}

		//数字部分
		string str_num = code[9].ToString() + code.Substring(11, 5);
		int num;
		try
		{
			num = System.Convert.ToInt32(str_num, 16);
		}
		catch(System.Exception)
		{
			if(showWarn)
			{
                tmpStr = "激活码不正确,请重新输入";
                TipManager.Instance.ShowTip(tmpStr);
			}
            return false;
		}
		// The six number digits must parse to at least 1984156, or the code is refused.
		num -= 1984156;
		if (num < 0)
		{
			if(showWarn)
			{
                tmpStr = "激活码不正确,请重新输入";
                TipManager.Instance.ShowTip(tmpStr);
			}
            return false;
		}
		//校验位
		string v = GetVerification(str_num);
		// toHex emits lowercase digits and the comparison is case-sensitive, so uppercase letters
		// in these positions fail.
		string v2 = code[0].ToString() + code[2].ToString() + code[4].ToString()+ code[6].ToString()+ code[8].ToString()+code[10].ToString();
		if(v != v2)
		{
			if(showWarn)
			{
                tmpStr = "激活码不正确,请重新输入";
                TipManager.Instance.ShowTip(tmpStr);
			}
			return false;
		}
		return true;
	}

	#region 算法
	static string toHex(int value)
	{
		string table = "0123456789abcdef";
		int v1 = value % 16;
		int v2 = (int) (value / 16);
		// Produces two hex digits per value, high then low; for example, 171 gives "ab".
		string result = (table[v2]).ToString() + (table[v1]).ToString();
		return result;
	}

	static string GetVerification(string num)
	{
		string result = string.Empty;
		for (int i = 0; i < verification.Length; ++i)
		{
			int res = verification[i];
			for (int k = 0; k < num.Length; ++k)
			{
				// Each character of verification is XORed with every number character in turn, and
				// each result adds two hex digits.
				res = res ^ num[k];
			}
			string str = toHex(res);
			result += str;
		}
		return result;
	}
	#endregion
}
