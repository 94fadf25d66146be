using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
namespace LS2.Class
{
    public class labeleditor : UserControl
    {
        public EditorItems LabelItems = new EditorItems();
        public string LabelNo, BackGroundFile, LabelGUID, LabelTempletType;
        public float Coefficient;
        public void setRule(RuleAndGrid h, RuleAndGrid f) {}
        public void Clear() {}
        public void InitLabel() {}
        public void LoadToFile(string f, LoadDataOption o) {}
        public void SaveToFile(string f) {}
        public void AddScr(int id, int x, int y, int w, int h, int kind, int mask, int bp) {}
        public void Package(string f) {}
        public void PackageESL(string f) {}
        public void PackageOLD(string f) {}
        public void PackageMap(string f) {}
        public void PackageOLDMap(string f) {}
        public void PackageTag(string f) {}
        public void Package320X240ColorData(string f) {}
        public void GetLogoMap(string f) {}
        public void PackageLogo(string f) {}
    }
}
