// Stand-ins for two small helper libraries: the MD5 helper (MD5.MD5), handing on to
// System.Security.Cryptography, and StringLeakTest's StringBuilder.ConcatFormat, handing on to
// AppendFormat.
using System.Text;

namespace MD5
{
    public class MD5
    {
        public byte[] ValueAsByte { get; set; }

        /// <summary>
        /// The hash of ValueAsByte in hex.
        /// </summary>
        public string FingerPrint
        {
            get { return System.Convert.ToHexString(System.Security.Cryptography.MD5.HashData(ValueAsByte)); }
        }
    }
}

namespace StringLeakTest
{
    public static class StringBuilderExtensions
    {
        public static StringBuilder ConcatFormat<T>(this StringBuilder builder, string format, T arg)
        {
            return builder.AppendFormat(format, arg);
        }
    }
}
