// The first id of each event group; the groups' own ids add their offsets to it.
public class EventFrameWork
{
    public const uint GAME = 0x10000000;
    public const uint DATA = 0x10100000;
    public const uint INPUT = 0x10200000;
    public const uint SCENE = 0x10300000;
    public const uint PART = 0x10400000;
    public const uint GREENHAND = 0x10500000;
    public const uint CHAT_FIRST = 0x10600000;
    public const uint FLEET = 0x10700000;
    public const uint MESSAGE_CENTER = 0x10800000;
    public const uint LOTTERY = 0x10900000;
    public const uint ITEM = 0x10A00000;
    public const uint GUIDE = 0x10B00000;
    public const uint TENCENT = 0x10C00000;
    public const uint GIRL = 0x10D00000;
    public const uint USER = 0x10E00000;
    public const uint TASK = 0x10F00000;
    public const uint ACTIVITY = 0x11000000;
    public const uint SHOP = 0x11100000;
}
