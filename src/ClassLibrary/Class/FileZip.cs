/*
 * Compresses a file in place to gzip and unpacks a .gz file into the application's temp folder.
 * UnZip stores its output path in a field, and FileName reads that field.
 */
using System.IO;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.GZip;

namespace ClassLibrary.Class
{
    /// <summary>
    /// 标签文件的 gz 压缩与解压。
    /// </summary>
    public class FileZip
    {
        private string filename = "";

        /// <summary>
        /// 最近一次解压得到的文件名
        /// </summary>
        public string FileName
        {
            get { return filename; }
        }

        /// <summary>
        /// 把 file 压缩为 file.gz，并删除 file（与 gzip 相同）。
        /// </summary>
        public void Zip(string file)
        {
            using (FileStream source = File.OpenRead(file))
            using (FileStream target = File.Create(file + ".gz"))
            {
                GZip.Compress(source, target, true);
            }
            // Runs only after both streams have closed, so if compression throws, the original
            // file is not deleted.
            File.Delete(file);
        }

        /// <summary>
        /// 把 gz 文件解压到 StartupPath\temp\ 下，文件名去掉 .gz。不能解压时返回 false。
        /// </summary>
        public bool UnZip(string gz)
        {
            try
            {
                string name = Path.GetFileName(gz);
                if (name.ToLower().EndsWith(".gz"))
                {
                    // The suffix is matched case-insensitively, so "a.LBL.GZ" becomes "a.LBL"; a
                    // name without .gz is kept whole.
                    name = name.Substring(0, name.Length - 3);
                }
                // Assigned before the streams open, so after a failed call FileName already holds
                // the path that was attempted.
                filename = Application.StartupPath + "\\temp\\" + name;
                using (FileStream source = File.OpenRead(gz))
                using (FileStream target = File.Create(filename))
                {
                    GZip.Decompress(source, target, true);
                }
                return true;
            }
            catch (System.Exception)
            {
                // Any failure, such as a missing input file or a missing temp folder, returns
                // false instead of throwing.
                return false;
            }
        }
    }
}
