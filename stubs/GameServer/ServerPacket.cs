// Stand-in for the game's server: builds an answer with the game's 10-byte prefix (PacketBase.ToBin) and fills the
// total length into bytes 2-3, as the client's FromBin and socket layer expect.
using Net;
using zenvodor.protocol;

public static class ServerPacket
{
    public static ByteArray Begin(uint header)
    {
        PacketBase head = new PacketBase();
        head.SetHeader(header);
        ByteArray ba = new ByteArray();
        ba.Put(head.ToBin());
        return ba;
    }

    public static byte[] End(ByteArray ba)
    {
        byte[] data = ba.GetData();
        data[2] = (byte)data.Length;
        data[3] = (byte)(data.Length >> 8);
        return data;
    }
}
