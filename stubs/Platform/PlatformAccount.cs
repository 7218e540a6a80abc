// Stand-in for the user's side of a channel SDK's own sign-in and payment dialogs (what the user types there, and the bank's answer).
public static class PlatformAccount
{
	// What the user typed into the SDK's sign-in dialog; set by the Player (typed lines) or by a test.
	public static string TypedName = string.Empty;
	public static string TypedPassword = string.Empty;

	// A payment answers unpaid unless a test itself sets this. Nothing in the game or the Player sets it.
	public static bool PayAnswersPaid = false;

	public static bool HasTypedAccount()
	{
		return !string.IsNullOrEmpty(TypedName) && !string.IsNullOrEmpty(TypedPassword);
	}

	// The SDK's user id and session token for the typed name (the same name always gives the same ones).
	public static string UserId()
	{
		return UserIdOf(TypedName);
	}

	public static string UserIdOf(string name)
	{
		uint hash = 2166136261;
		foreach (char c in name)
		{
			hash = (hash ^ c) * 16777619;
		}
		return (hash % 100000000).ToString();
	}

	public static string Token()
	{
		return "token_" + TypedName;
	}

	// The channel's server side: whose session a token is (the signed-in user's), or null.
	public static string NameOfToken(string token)
	{
		return HasTypedAccount() && token == Token() ? TypedName : null;
	}
}
