/*
 * Builds the instance-entry condition bytes from whichever union member is set, then pads them to
 * the fixed 12-byte size.
 */
using Net;
using zenvodor.app.scene;
using zenvodor.app.girl;
using static zenvodor.protocol.ss2c;

namespace zenvodor.app.unit
{
    /**
    @brief 进入副本的条件 (联合体, 12 字节)
    */
    public class EnterInstanceCondition
    {

        public class InnerUnion
        {
            public CarMaster carMaster = null;
            public RelayCarIDx relayCarIDs = null;
        }

        public InnerUnion m_InnerUnion = new InnerUnion();

        public byte[] ToBin()
        {
            ByteArray _ba = new ByteArray();
            // relayCarIDs wins when both members are set; with neither set, only padding is
            // written.
            if (m_InnerUnion.relayCarIDs != null)
            {
                _ba.Put(m_InnerUnion.relayCarIDs.ToBin());
            }
            else if (m_InnerUnion.carMaster != null)
            {
                _ba.Put(m_InnerUnion.carMaster.ToBin());
            }
            // Pads by 12 minus what was written; the three relay uints already fill 12 bytes, so
            // they get no padding.
            _ba.appendMargin((byte)(12 - _ba.Length));
            return _ba.GetData();
        }
    }
}
