using System;
using System.Windows.Forms;

namespace LS2.frm
{
    public class frmMain : Form
    {
    }
}
