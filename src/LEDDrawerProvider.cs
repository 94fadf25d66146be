using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace LS2.Class
{
    public static class LEDFont { public static BackgroundColor bgColor; public static ForegroundColor fgColor; }
    public class LEDDrawerProvider
    {
        public static void Initialize() {}
        public static LEDDrawerProvider GetInstance(bool bold = false) { return null; }
        public void DrawString(BitmapData d, string f, string s, Rectangle r, StringAlignment a) {}
        public void DrawString(BitmapData d, string f, string s, int x, int y) {}
        public Size GetFontSize(string f) { return Size.Empty; }
    }
}
