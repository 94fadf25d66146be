/*
 * Reads values from an ini file by parsing the whole file on each call. ReadSection collects one
 * section's key/value pairs in file order, and IniReadValue searches them while GetIdents lists
 * their keys.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace LS2.Class
{
    /// <summary>
    /// ini 文件读取（托管实现）。每次调用都重新读取文件，节名与键名不区分大小写。
    /// </summary>
    public class inifiles
    {
        private string path;

        public inifiles(string iniPath)
        {
            path = iniPath;
        }

        /// <summary>
        /// 读取 section 下 key 的值，节、键或文件不存在时返回 def。
        /// </summary>
        public string IniReadValue(string section, string key, string def)
        {
            // Keys compare without case, and the first match wins when a key repeats.
            List<KeyValuePair<string, string>> items = ReadSection(section);
            if (items != null)
            {
                foreach (KeyValuePair<string, string> item in items)
                {
                    if (string.Equals(item.Key, key, StringComparison.OrdinalIgnoreCase))
                    {
                        return item.Value;
                    }
                }
            }
            return def;
        }

        /// <summary>
        /// 按文件中的顺序返回 section 下的所有键，节不存在时返回 null。
        /// </summary>
        public string[] GetIdents(string section)
        {
            List<KeyValuePair<string, string>> items = ReadSection(section);
            if (items == null)
            {
                return null;
            }
            List<string> keys = new List<string>();
            foreach (KeyValuePair<string, string> item in items)
            {
                keys.Add(item.Key);
            }
            return keys.ToArray();
        }

        private List<KeyValuePair<string, string>> ReadSection(string section)
        {
            if (!File.Exists(path))
            {
                return null;
            }
            List<KeyValuePair<string, string>> items = null;
            bool inSection = false;
            // The file is read as UTF-8 text.
            foreach (string raw in File.ReadAllLines(path, Encoding.UTF8))
            {
                string line = raw.Trim();
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    // The name inside the brackets is trimmed and compared without case, so "[
                    // Label ]" matches "label". Items is created only once, so keys from repeated
                    // headers of the same section end up in one list.
                    inSection = string.Equals(line.Substring(1, line.Length - 2).Trim(), section, StringComparison.OrdinalIgnoreCase);
                    if (inSection && items == null)
                    {
                        items = new List<KeyValuePair<string, string>>();
                    }
                    continue;
                }
                // With eq > 0, lines without '=' or starting with it are ignored, and ';' comment
                // lines are skipped. For example "Width = 40" becomes ("Width", "40").
                int eq = line.IndexOf('=');
                if (inSection && eq > 0 && !line.StartsWith(";"))
                {
                    items.Add(new KeyValuePair<string, string>(line.Substring(0, eq).Trim(), line.Substring(eq + 1).Trim()));
                }
            }
            // Null if the header never appears; an empty list if it appears with no keys.
            return items;
        }
    }
}
