/*
 * Login outcomes, stored as one byte and read by RepLogin; the last three members are aliases for
 * success and for the database error, not new codes.
 */
namespace zenvodor.protocol.login
{
    /**
    @brief 登录结果
    */
    public enum LoginResult : byte
    {
        LOGIN_RESULT_SUCCESS = 0,
        LOGIN_RESULT_INVALIDPASSWD = 1,
        LOGIN_RESULT_INVALID_CLIENT_VERSION = 2,
        LOGIN_RESULT_DBMS_ERROR = 3,
        KICK_BY_SAME_CHAR_LOGIN = 4,
        NEED_SDK_LOGIN = 5,
        LOGIN_3RD_NEED_USER_CREATE = 6,
        SUCCESS = LOGIN_RESULT_SUCCESS,
        kLoginResultOk = LOGIN_RESULT_SUCCESS,
        kLoginResultDBMSError = LOGIN_RESULT_DBMS_ERROR,
    }
}
