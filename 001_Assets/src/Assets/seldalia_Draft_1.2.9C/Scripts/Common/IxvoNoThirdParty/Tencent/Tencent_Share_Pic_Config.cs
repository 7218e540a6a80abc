/// <summary>
/// Holds share and invite message tag names as static strings, each equal to its own field name.
/// There are moment and friend variants for high score, best score and crown, plus friend exceed
/// and heart send.
/// </summary>
public static class MediaTagName {
	public static string MSG_INVITE 					= "MSG_INVITE";	
	public static string MSG_SHARE_MOMENT_HIGH_SCORE 	= "MSG_SHARE_MOMENT_HIGH_SCORE";	
	public static string MSG_SHARE_MOMENT_BEST_SCORE 	= "MSG_SHARE_MOMENT_BEST_SCORE";	
	public static string MSG_SHARE_MOMENT_CROWN 		= "MSG_SHARE_MOMENT_CROWN";	
	public static string MSG_SHARE_FRIEND_HIGH_SCORE 	= "MSG_SHARE_FRIEND_HIGH_SCORE";	
	public static string MSG_SHARE_FRIEND_BEST_SCORE 	= "MSG_SHARE_FRIEND_BEST_SCORE";	
	public static string MSG_SHARE_FRIEND_CROWN 		= "MSG_SHARE_FRIEND_CROWN";	
	public static string MSG_friend_exceed				= "MSG_friend_exceed";
	public static string MSG_heart_send					= "MSG_heart_send";
}
