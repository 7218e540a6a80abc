/*
 * Reads one byte and casts it to InstanceRuleType, and the cast keeps values that have no named
 * member.
 */
using Net;

namespace zenvodor.app.scene
{
    /**
    @brief 副本创建规则
    */
    public class CreateInstanceRule
    {
        public InstanceRuleType sub_rule_type;

        public void FromBin(ByteArray bin)
        {
            byte _sub_rule_type;
            bin.Get_(out _sub_rule_type);
            sub_rule_type = (InstanceRuleType)_sub_rule_type;
        }
    }
}
