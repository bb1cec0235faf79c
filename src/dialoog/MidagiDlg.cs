/*
 * Displays fixed text; its only button closes it as Cancel.
 */
using System.Windows.Forms;

namespace CNotepad.dialoog
{
    public partial class MidagiDlg : Form
    {
        public MidagiDlg()
        {
            InitializeComponent();
        }
    }
}
