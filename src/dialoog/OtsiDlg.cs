/*
 * Search dialog that stays alive between uses. It keeps the text wrapper passed in, and each Otsi
 * järgmist click hands the current text and both checkbox options to that wrapper's OtsiJärgmist
 * without closing the dialog. Loobu and the user's close only hide it.
 */
using System;
using System.Windows.Forms;
using CNotepad.tekst;

namespace CNotepad.dialoog
{
    public partial class OtsiDlg : Form
    {
        TekstiboksÜmbris m_cÜmbris;

        public OtsiDlg(TekstiboksÜmbris cÜmbris)
        {
            m_cÜmbris = cÜmbris;
            InitializeComponent();
            // Starts disabled because the text box is empty; the TextChanged handler keeps it in
            // step afterwards.
            NuppOtsiJärgmist.Enabled = false;
        }

        public string Otsitav
        {
            get { return TekstiboksOtsitav.Text; }
        }

        public bool TerveSõna
        {
            get { return MärkeRuutTerveSõna.Checked; }
        }

        public bool SamadTähed
        {
            get { return MärkeRuutSamadTähed.Checked; }
        }

        private void TekstiboksOtsitav_TextChanged(object sender, EventArgs e)
        {
            if (TekstiboksOtsitav.Text == "")
            {
                NuppOtsiJärgmist.Enabled = false;
            }
            else
            {
                NuppOtsiJärgmist.Enabled = true;
            }
        }

        private void NuppOtsiJärgmist_Click(object sender, EventArgs e)
        {
            // Reads the controls afresh on each click, so changed options apply to the next
            // search.
            m_cÜmbris.OtsiJärgmist(Otsitav, SamadTähed, TerveSõna);
        }

        /// <summary>
        /// A user's close only hides the form, so one instance keeps its search text and options
        /// between openings. Any other close (the application exiting, Windows shutting down) goes
        /// ahead.
        /// </summary>
        private void OtsiDlg_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason != CloseReason.UserClosing) return;
            Hide();
            e.Cancel = true;
        }

        private void NuppLoobu_Click(object sender, EventArgs e)
        {
            Hide();
        }
    }
}
