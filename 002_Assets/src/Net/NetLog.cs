/*
 * Builds a one-line log of a protocol packet by reflection: direction, class name and header, then
 * each public instance field as name=value. AppendMembers and AppendValue call each other, so
 * nested objects print inside braces down to depth 3. Anything deeper falls back to its ToString.
 */
using System.Reflection;
using System.Text;
using zenvodor.protocol;

namespace Net
{
    /**
    @brief 协议包日志: 打印包的协议号和全部公有字段
    */
    public class NetLog
    {
        public void PrintPacketMember(PacketBase packet, bool isSend)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(isSend ? "[send] " : "[recv] ");
            sb.Append(packet.GetType().Name);
            sb.Append(" header=").Append(packet.header);
            AppendMembers(sb, packet, 0);
            LogManager.Log(sb.ToString());
        }

        private void AppendMembers(StringBuilder sb, object obj, int depth)
        {
            foreach (FieldInfo field in obj.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                // header is printed once up front by PrintPacketMember, so a field with that name
                // is skipped at every nesting level.
                if (field.Name == "header")
                    continue;
                object value = field.GetValue(obj);
                sb.Append(' ').Append(field.Name).Append('=');
                AppendValue(sb, value, depth);
            }
        }

        private void AppendValue(StringBuilder sb, object value, int depth)
        {
            if (value == null)
            {
                sb.Append("null");
            }
            else if (value is byte[] bytes)
            {
                // Byte arrays show as zero-terminated UTF-8 text, matching how ByteArray stores
                // fixed-length strings.
                int len = System.Array.IndexOf(bytes, (byte)0);
                sb.Append('"').Append(Encoding.UTF8.GetString(bytes, 0, len < 0 ? bytes.Length : len)).Append('"');
            }
            else if (value is string || value.GetType().IsPrimitive || value.GetType().IsEnum)
            {
                sb.Append(value);
            }
            else if (value is System.Collections.IEnumerable list)
            {
                // Each item is followed by a comma, so two items print as [1,2,] with a trailing
                // comma.
                sb.Append('[');
                foreach (object item in list)
                {
                    AppendValue(sb, item, depth + 1);
                    sb.Append(',');
                }
                sb.Append(']');
            }
            else if (depth < 3)
            {
                sb.Append('{');
                AppendMembers(sb, value, depth + 1);
                sb.Append(" }");
            }
            else
            {
                sb.Append(value);
            }
        }
    }
}
