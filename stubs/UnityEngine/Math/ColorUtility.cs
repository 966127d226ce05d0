// Stands in for the Unity engine: UnityEngine.ColorUtility, HTML colour strings.
using System.Globalization;

namespace UnityEngine
{
    public static class ColorUtility
    {
        public static bool TryParseHtmlString(string htmlString, out Color color)
        {
            color = new Color(0f, 0f, 0f, 1f);
            // Anything that does not start with '#' fails here. Unity also parses colour names
            // such as red or cyan.
            if (string.IsNullOrEmpty(htmlString) || htmlString[0] != '#')
            {
                return false;
            }
            var hex = htmlString.Substring(1);
            if (hex.Length == 3 || hex.Length == 4)
            {
                var wide = string.Empty;
                foreach (var ch in hex)
                {
                    wide += new string(ch, 2);
                }
                hex = wide;
            }
            if ((hex.Length != 6 && hex.Length != 8) || !uint.TryParse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var value))
            {
                return false;
            }
            if (hex.Length == 6)
            {
                value = (value << 8) | 0xFF;
            }
            color = new Color32((byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value);
            return true;
        }

        public static string ToHtmlStringRGBA(Color color)
        {
            Color32 c = color;
            return string.Format("{0:X2}{1:X2}{2:X2}{3:X2}", c.r, c.g, c.b, c.a);
        }
    }
}
