/// <summary>
/// Holds message action names as static strings, each equal to its field name, and a key/value pair
/// type whose two string fields are private.
/// </summary>
public static class MessageAction {
	public static string WECHAT_SNS_JUMP_SHOWRANK 		= "WECHAT_SNS_JUMP_SHOWRANK";
	public static string WECHAT_SNS_JUMP_URL 			= "WECHAT_SNS_JUMP_URL";
	public static string WECHAT_SNS_JUMP_APP 			= "WECHAT_SNS_JUMP_APP";
}

/// <summary>
/// 自定义的键值对
/// </summary>
public class KVPair {

	private string key;
	private string value;
}
