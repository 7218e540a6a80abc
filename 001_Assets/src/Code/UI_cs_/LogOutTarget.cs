// Where the player goes on logging out.
public enum LogOutTarget
{
    Account = 1,
}
