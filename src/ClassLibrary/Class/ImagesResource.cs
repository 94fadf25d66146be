/*
 * Exposes an embedded image resource as a bitmap.
 */
using System.Drawing;

namespace ClassLibrary.Class
{
    /// <summary>
    /// 程序内嵌的图片资源。
    /// </summary>
    public static class ImagesResource
    {
        /// <summary>
        /// 标签页上的关闭按钮图标（16×16）
        /// </summary>
        public static Bitmap cancel16b
        {
            // Each read opens the resource stream and builds a new Bitmap, which the caller owns.
            get { return new Bitmap(typeof(ImagesResource).Assembly.GetManifestResourceStream("cancel16b.png")); }
        }
    }
}
