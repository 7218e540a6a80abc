namespace zenvodor.protocol
{
    /**
    @brief 客户端 -> 服务器 的协议包
    */
    public class PackBaseCTS : PacketBase
    {
    }
}
