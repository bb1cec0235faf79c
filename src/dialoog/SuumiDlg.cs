/*
 * Edits a zoom percentage, prefilled from the constructor argument; OK accepts only an integer
 * from 10 to 400 and then sets DialogResult to OK for the caller to read Suum.
 */
using System;
using System.Windows.Forms;

namespace CNotepad.dialoog
{
    public partial class SuumiDlg : Form
    {
        int m_nSuum;

        public SuumiDlg(int nSuum)
        {
            InitializeComponent();
            TekstiboksSuum.Text = nSuum.ToString();
        }

        private void OKNupp_Click(object sender, EventArgs e)
        {
            try
            {
                m_nSuum = Int32.Parse(TekstiboksSuum.Text);
                // Bounds are inclusive: 10 and 400 pass, while 9 or 401 show the message and keep
                // the dialog open.
                if (m_nSuum < 10 || m_nSuum > 400)
                {
                    MessageBox.Show("Suum vahemikus 10 kuni 400.");
                    TekstiboksSuum.Focus();
                    return;
                }
            }
            catch
            {
                MessageBox.Show("Täisarv reguleerib.");
                TekstiboksSuum.Focus();
                return;
            }

            DialogResult = DialogResult.OK;
        }

        public int Suum
        {
            get { return m_nSuum; }
        }
    }
}
