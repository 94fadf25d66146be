using System;
using System.Drawing;
using System.Windows.Forms;

namespace LS2.Class
{
    public class RuleAndGrid : Control
    {
        public enum scaletype { pixel }
        public int RulerWidth, RulerHeight; public scaletype Unit; public float Coefficient;
    }
}
