/**
@brief 请求应答计时: 等待应答超过 S_TimeOutMax 秒即视为超时
*/
public class NetResponseTimer
{
    public static float S_TimeOutMax = 15f;
}
