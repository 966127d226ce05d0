/*
 * Appends bytes to a caller's StringBuilder as uppercase hexadecimal pairs separated by hyphens,
 * in BitConverter.ToString format, without building a separate string.
 */
using System.Text;
namespace TorneVik.Common
{
    /// <summary>
    /// Provides anemic functionality to mimic BitConverter.
    /// </summary>
    public static class LeanBitConverter
    {
        static public void ToString(byte[] value, int startIndex, int length, StringBuilder destination)
        {
            // When length is zero or negative, nothing is appended.
            if (length > 0)
            {
                int last = startIndex + length;
                for (int i = startIndex;
                i < last; i++)
                {
                    byte b = value[i];
                    int upper = b >> 4;
                    // 65 is 'A' and 48 is '0'. For example, byte 171 gives upper 10, which becomes
                    // 'A', and lower 11, which becomes 'B'.
                    destination.Append((char)(upper >= 10 ? upper - 10 + 65 : upper + 48));
                    int lower = b & 15;
                    destination.Append((char)(lower >= 10 ? lower - 10 + 65 : lower + 48));
                    // A hyphen goes between pairs but never after the last one.
                    if (i < (last - 1))
                    {
                        destination.Append('-');
                    }
                }
            }
        }
    }
}
