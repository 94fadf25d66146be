/*
 * Loads global settings once, in Pub's static constructor on first use of any member. It reads
 * LS2.ini under the startup folder, then opens the chosen language file for interface text and
 * label-size captions.
 */
using System;
using System.Windows.Forms;
using SkiaSharp;

namespace LS2.Class
{
    /// <summary>
    /// 全局设置，启动时从 StartupPath\ini\LS2.ini 读取。
    /// </summary>
    public static class Pub
    {
        public static string CurrentlyLanguage;
        public static int CurrentlyLanguageId;
        public static string ProjectName;
        public static int labelmodeIndex;
        public static int labelType;
        public static int labelIndex;
        public static int labelWidth;
        public static int labelHeight;
        public static int HeadPreHeight;
        public static bool IsSetPreHeight;
        public static string[] arrCap = new string[8];
        public static SystemStringDefine systemstringdefine1;
        public static SKTypeface defaultTypeface;
        public static SKTypeface numberTypeface;

        static Pub()
        {
            inifiles ini = new inifiles(Application.StartupPath + @"\ini\LS2.ini");
            CurrentlyLanguage = Application.StartupPath + @"\Language\" + ini.IniReadValue("System", "Language", "English.ini");
            // A non-numeric value makes Convert.ToInt32 throw, which appears as a
            // TypeInitializationException the first time Pub is used. The same holds for the
            // integer reads below.
            CurrentlyLanguageId = Convert.ToInt32(ini.IniReadValue("System", "LanguageId", "2"));
            ProjectName = ini.IniReadValue("System", "ProjectName", "LS2");
            labelmodeIndex = Convert.ToInt32(ini.IniReadValue("Label", "LabelMode", "0"));
            labelType = Convert.ToInt32(ini.IniReadValue("Label", "LabelType", "0"));
            labelIndex = Convert.ToInt32(ini.IniReadValue("Label", "LabelIndex", "0"));
            labelWidth = Convert.ToInt32(ini.IniReadValue("Label", "Width", "400"));
            labelHeight = Convert.ToInt32(ini.IniReadValue("Label", "Height", "240"));
            HeadPreHeight = Convert.ToInt32(ini.IniReadValue("Label", "HeadPreHeight", "0"));
            // Only the exact text "1" enables this; "true" or "01" leave it false.
            IsSetPreHeight = ini.IniReadValue("Label", "IsSetPreHeight", "0") == "1";
            // This needs CurrentlyLanguage, so it must stay after the line that sets it.
            systemstringdefine1 = new SystemStringDefine(CurrentlyLanguage);
            inifiles language = new inifiles(CurrentlyLanguage);
            for (int i = 0; i < arrCap.Length; i++)
            {
                // Reads keys "0" to "7" of the [LabelSize] section, with an empty fallback.
                arrCap[i] = language.IniReadValue("LabelSize", i.ToString(), "");
            }
            // Both typeface names come from [System], with "DejaVu Sans" as the fallback.
            defaultTypeface = SKTypeface.FromFamilyName(ini.IniReadValue("System", "DefaultTypeface", "DejaVu Sans"));
            numberTypeface = SKTypeface.FromFamilyName(ini.IniReadValue("System", "NumberTypeface", "DejaVu Sans"));
        }
    }

    /// <summary>
    /// 语言文件 [SystemString] 节中的界面文字。
    /// </summary>
    public class SystemStringDefine
    {
        private inifiles languageini;

        public SystemStringDefine(string languageFile)
        {
            languageini = new inifiles(languageFile);
        }

        /// <summary>
        /// 返回 key 对应的文字，没有时返回 key 本身。
        /// </summary>
        public string IndexOf(string key)
        {
            return languageini.IniReadValue("SystemString", key, key);
        }
    }
}
