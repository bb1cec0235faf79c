/*
 * Edits a paragraph's alignment and line-wrap setting: the constructor copies both from the given
 * paragraph into the controls, and after OK the caller reads them back through Reamurdmine and
 * Joondus.
 */
using System;
using System.Windows.Forms;
using CNotepad.tekst;

namespace CNotepad.dialoog
{
    public partial class LõikDlg : Form
    {
        public LõikDlg(PARAGRAAF paragraaf)
        {
            InitializeComponent();
            // Relies on the alignment enum's values being 0 to 3 in the list's order, the mapping
            // the Joondus getter reverses.
            JoondusLiitboks.SelectedIndex = (int)paragraaf.m_Joondus;
            ReamurdmineMärkeruut.Checked = paragraaf.m_bMurraRida;
        }

        private void OKNupp_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
        }

        public bool Reamurdmine
        {
            get { return ReamurdmineMärkeruut.Checked; }
        }

        public PARAGRAAF.HoriJoondus Joondus
        {
            get
            {
                switch (JoondusLiitboks.SelectedIndex)
                {
                    case 0:
                        return PARAGRAAF.HoriJoondus.VASAK;
                    case 1:
                        return PARAGRAAF.HoriJoondus.KESK;
                    case 2:
                        return PARAGRAAF.HoriJoondus.PAREM;
                    // Index 3 and any other value, including -1 for no selection, give RÖÖP.
                    default:
                        return PARAGRAAF.HoriJoondus.RÖÖP;
                }
            }
        }
    }
}
