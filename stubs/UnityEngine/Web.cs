// Stand-ins for UnityEngine.WWW, ColorUtility and Cursor. WWW reads local files (a path or a file://
// address); any other address fails as an unreachable network would.
using System;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        public WWW(string url)
        {
            this.url = url;
            try
            {
                var path = url.StartsWith("file://", StringComparison.OrdinalIgnoreCase) ? new Uri(url).LocalPath : url;
                if (url.Contains("://") && !url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
                {
                    error = "Cannot connect to destination host";
                }
                else
                {
                    bytes = File.ReadAllBytes(path);
                }
            }
            catch (Exception e)
            {
                error = e.Message;
            }
        }

        public string url { get; private set; }
        public string error { get; private set; }
        public byte[] bytes { get; private set; } = new byte[0];
        public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }
        /// <summary>
        /// Always done, because the constructor reads the file at once, so a coroutine yielding on
        /// it goes on at once; Unity's WWW loads in the background and is not done until the load
        /// ends.
        /// </summary>
        public bool isDone { get { return true; } }
        public float progress { get { return 1f; } }
        public Texture2D texture { get { var t = new Texture2D(); t.LoadImage(bytes); return t; } }

        public override bool keepWaiting { get { return false; } }

        public static string EscapeURL(string s) { return Uri.EscapeDataString(s ?? "").Replace("%20", "+"); }

        public static string UnEscapeURL(string s) { return Uri.UnescapeDataString((s ?? "").Replace("+", " ")); }

        public void Dispose() { }
    }

    public static class ColorUtility
    {
        /// <summary>Reads "#RGB", "#RRGGBB", "#RRGGBBAA" or a colour name Unity knows.</summary>
        public static bool TryParseHtmlString(string htmlString, out Color color)
        {
            color = Color.white;
            if (string.IsNullOrEmpty(htmlString)) return false;
            switch (htmlString.ToLowerInvariant())
            {
                case "red": color = Color.red; return true;
                case "cyan": color = Color.cyan; return true;
                case "blue": color = Color.blue; return true;
                case "darkblue": color = new Color(0, 0, 160 / 255f); return true;
                case "lightblue": color = new Color(173 / 255f, 216 / 255f, 230 / 255f); return true;
                case "purple": color = new Color(128 / 255f, 0, 128 / 255f); return true;
                case "yellow": color = new Color(1, 1, 0); return true;
                case "lime": color = new Color(0, 1, 0); return true;
                case "fuchsia":
                case "magenta": color = Color.magenta; return true;
                case "white": color = Color.white; return true;
                case "silver": color = new Color(192 / 255f, 192 / 255f, 192 / 255f); return true;
                case "grey":
                case "gray": color = new Color(128 / 255f, 128 / 255f, 128 / 255f); return true;
                case "black": color = Color.black; return true;
                case "orange": color = new Color(1, 165 / 255f, 0); return true;
                case "brown": color = new Color(165 / 255f, 42 / 255f, 42 / 255f); return true;
                case "maroon": color = new Color(128 / 255f, 0, 0); return true;
                case "green": color = new Color(0, 128 / 255f, 0); return true;
                case "olive": color = new Color(128 / 255f, 128 / 255f, 0); return true;
                case "navy": color = new Color(0, 0, 128 / 255f); return true;
                case "teal": color = new Color(0, 128 / 255f, 128 / 255f); return true;
                case "aqua": color = new Color(0, 1, 1); return true;
            }
            if (htmlString[0] != '#') return false;
            var hex = htmlString.Substring(1);
            if (hex.Length == 3 || hex.Length == 4)
            {
                var expanded = "";
                foreach (var ch in hex) expanded += new string(ch, 2);
                hex = expanded;
            }
            if (hex.Length != 6 && hex.Length != 8) return false;
            uint v;
            if (!uint.TryParse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out v)) return false;
            if (hex.Length == 6) v = (v << 8) | 0xFF;
            color = new Color32((byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v);
            return true;
        }

        public static string ToHtmlStringRGB(Color color)
        {
            Color32 c = color;
            return string.Format("{0:X2}{1:X2}{2:X2}", c.r, c.g, c.b);
        }

        public static string ToHtmlStringRGBA(Color color)
        {
            Color32 c = color;
            return string.Format("{0:X2}{1:X2}{2:X2}{3:X2}", c.r, c.g, c.b, c.a);
        }
    }

    public enum CursorLockMode
    {
        None,
        Locked,
        Confined
    }

    public static class Cursor
    {
        public static bool visible { get; set; } = true;
        public static CursorLockMode lockState { get; set; }
    }
}
