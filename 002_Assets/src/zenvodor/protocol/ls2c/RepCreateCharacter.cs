/*
 * Parses the reply to a character creation request: after the base header, one byte gives success,
 * a duplicate name, or another failure.
 */
using Net;
using zenvodor.protocol;
using zenvodor.app.unit;

namespace zenvodor.protocol.ls2c
{
    /**
    @brief 返回创建角色结果
    */
    public class RepCreateCharacter : PackBaseSTC
    {
        public enum e_result_ : byte
        {
            eRESULT_SUCCESS = 0,
            eRESULT_FAIL_DUPLICATION_NAME = 1,
            eRESULT_FAIL = 2,
        }

        public e_result_ e_result;

        public RepCreateCharacter()
        {
            SetHeader(GameEvent.WebEvent.kMSGIDX_REP_CREATE_CHARACTER);
        }

        public override void FromBin(ByteArray bin)
        {
            base.FromBin(bin);
            byte _e_result;
            bin.Get_(out _e_result);
            // The byte is cast without a check, so a value outside 0 to 2 becomes an unnamed
            // e_result_ value that matches no case.
            e_result = (e_result_)_e_result;
        }
    }
}
