/*
 * Reads a team slot as either a robot or a player; the is_robot byte picks which record follows.
 */
using Net;
using zenvodor.app.scene;
using zenvodor.app.girl;
using static zenvodor.protocol.ss2c;

namespace zenvodor.app.unit
{
    /**
    @brief 组队成员: 玩家或机器人
    */
    public class GroupInfoEle
    {
        public byte is_robot;
        public RobotPlayerInfo robotInfo = new RobotPlayerInfo();
        public PvpPlayerCarInfo playerInfo = new PvpPlayerCarInfo();

        public void FromBin(ByteArray bin)
        {
            bin.Get_(out is_robot);
            // Any nonzero byte means robot. Only the chosen record is read, and the other keeps
            // its blank defaults.
            if (is_robot != 0)
                robotInfo.FromBin(bin);
            else
                playerInfo.FromBin(bin);
        }
    }
}
