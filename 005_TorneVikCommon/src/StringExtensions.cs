using System.Text;

namespace TorneVik.Common
{
    public static class StringExtensions
    {
        /// <summary>
        /// Replaces each '~' in format by the next argument, in order; a '~' with no argument left
        /// stays as it is. For example "Standing: ~/~" with 3 and 10 gives "Standing: 3/10".
        /// </summary>
        public static string LeanFormat(this string format, params object[] args)
        {
            var result = new StringBuilder();
            int next = 0;
            foreach (char c in format)
            {
                if (c == '~' && args != null && next < args.Length)
                    result.Append(args[next++]);
                else
                    result.Append(c);
            }
            return result.ToString();
        }
    }
}
