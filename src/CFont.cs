/*
 * Makes a regular font whose pixel size is the cell height, or 12 pixels when height is zero or
 * negative.
 */
using System.Drawing;

namespace LS2.Class
{
    /// <summary>
    /// 按字符格大小（像素）生成字体。
    /// </summary>
    public class CFont
    {
        public Font CreateFont(string name, int width, int height)
        {
            return new Font(name, height > 0 ? height : 12, FontStyle.Regular, GraphicsUnit.Pixel);
        }
    }
}
