/*
 * Names the byte-sized rule codes of a competition level, 0 through 26 with no gaps. A received
 * byte outside that range still casts to the enum but matches no name.
 */
namespace zenvodor.app.scene
{
    // Rule (sub type) of a competition level; sent by the server as a byte.
    public enum InstanceRuleType : byte
    {
        None = 0,
        /// <summary>
        /// NULL and INVALID are other names for 0, so a value of 0 equals None, NULL and INVALID
        /// alike.
        /// </summary>
        NULL = None,
        INVALID = None,
        FreeMode = 1,
        TimeLimit = 2,
        SpacPver = 3,
        MaxDrift = 4,
        SuperDrift = 5,
        DangerousDrift = 6,
        BreakThrough = 7,
        HighScore = 8,
        Pvp = 9,
        IRT_CLASSICAL_SHORT = 10,
        IRT_CLASSICAL_MEDIUM = 11,
        IRT_CLASSICAL_LONG = 12,
        IRT_CLASSICAL_FINAL = 13,
        Multi_1VS5_Pursue = 14,
        Challenge = 15,
        IRT_MADMAN_DISTANCE = 16,
        IRT_MADMAN_HIT = 17,
        IRT_MADMAN_SMASH = 18,
        IRT_MADMAN_TIME = 19,
        Pour = 20,
        GIRL_INSTANCE_NORMAL = 21,
        Trial_Car_RaceOut = 22,
        rt_总距离 = 23,
        rt_NO_Longest_IceWay = 24,
        rt_Longest_Ice_Way_ONE_TIME = 25,
        rt_No_Stupid_Time = 26,
    }
}
