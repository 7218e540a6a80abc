using System.Security.Cryptography;
using System.Text;

namespace TextEncode
{
    // Text conversions for the server and the platforms: UTF-8 strings in the server's fixed-size,
    // NUL-padded byte fields, and MD5 signatures.
    public class Convert
    {
        // The UTF-8 bytes of vStr in a field of vLen bytes (NUL-padded, cut to fit); vLen 0 gives just the bytes.
        public static byte[] UTFString2ServerBin(string vStr, int vLen)
        {
            byte[] tBytes = Encoding.UTF8.GetBytes(vStr ?? string.Empty);
            if (vLen <= 0)
                return tBytes;
            byte[] tBin = new byte[vLen];
            System.Array.Copy(tBytes, tBin, System.Math.Min(tBytes.Length, vLen));
            return tBin;
        }

        // The length of vStr in the server's encoding (UTF-8 bytes, without the closing NUL).
        public static int GetServerBinLen(string vStr)
        {
            return Encoding.UTF8.GetByteCount(vStr ?? string.Empty);
        }

        // The MD5 of the UTF-8 bytes of vStr as 32 lower-case hex digits.
        public static string MD5ByString(string vStr)
        {
            byte[] tHash = MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(vStr));
            StringBuilder tBuilder = new StringBuilder();
            foreach (byte b in tHash)
                tBuilder.Append(b.ToString("x2"));
            return tBuilder.ToString();
        }
    }
}
