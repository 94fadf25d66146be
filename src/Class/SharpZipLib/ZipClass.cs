using System.IO;
using ICSharpCode.SharpZipLib.Zip;

namespace LS2.Class.SharpZipLib
{
    /// <summary>
    /// 把目录打包为 zip（tbz 文件）。
    /// </summary>
    public class ZipClass
    {
        /// <summary>
        /// 把 dir 下所有文件按相对路径压入 zipFile，password 为空时不加密。
        /// </summary>
        public static void Zip(string dir, string zipFile, string password)
        {
            FastZip zip = new FastZip();
            zip.CreateEmptyDirectories = true;
            if (!string.IsNullOrEmpty(password))
            {
                zip.Password = password;
            }
            zip.CreateZip(zipFile, dir, true, null);
        }
    }
}
