namespace zenvodor.protocol
{
    /**
    @brief 服务器 -> 客户端 的协议包
    */
    public class PackBaseSTC : PacketBase
    {
    }
}
