// Stand-in for Unity's UnityEngine.ColorUtility: parses HTML hex colours (#RGB, #RGBA, #RRGGBB, #RRGGBBAA).
using System.Globalization;

namespace UnityEngine
{
    public static class ColorUtility
    {
        public static bool TryParseHtmlString(string htmlString, out Color color)
        {
            color = new Color(0f, 0f, 0f, 1f);
            // Unity also accepts colour names like "red" without '#'; this stub rejects any string
            // not starting with '#'.
            if (string.IsNullOrEmpty(htmlString) || htmlString[0] != '#')
            {
                return false;
            }
            string hex = htmlString.Substring(1);
            if (hex.Length == 3 || hex.Length == 4)
            {
                var sb = new System.Text.StringBuilder();
                foreach (char c in hex)
                {
                    sb.Append(c).Append(c);
                }
                hex = sb.ToString();
            }
            if (hex.Length == 6)
            {
                hex += "FF";
            }
            uint rgba;
            if (hex.Length != 8 || !uint.TryParse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out rgba))
            {
                return false;
            }
            color = new Color32((byte)(rgba >> 24), (byte)(rgba >> 16), (byte)(rgba >> 8), (byte)rgba);
            return true;
        }
    }
}
