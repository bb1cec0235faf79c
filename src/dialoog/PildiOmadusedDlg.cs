/*
 * Edits an image's width and height. OK checks width and then height; each must parse as an
 * integer from 1 to 1024. A failure shows a message, focuses that box and leaves the dialog open.
 * Only when both pass does DialogResult become OK, so Laius and Kõrgus are meant to be read after
 * that.
 */
using System;
using System.Windows.Forms;

namespace CNotepad.dialoog
{
    public partial class PildiOmadusedDlg : Form
    {
        int m_nLaius, m_nKõrgus;

        public PildiOmadusedDlg(int nLaius, int nKõrgus)
        {
            InitializeComponent();
            LaiusBoks.Text = nLaius.ToString();
            KõrgusBoks.Text = nKõrgus.ToString();
        }

        private void OKNupp_Click(object sender, EventArgs e)
        {
            try
            {
                // Parse throws on text such as "abc" or "5000000000" (too big for Int32); the bare
                // catch turns either into the integer message.
                m_nLaius = Int32.Parse(LaiusBoks.Text);
                if (m_nLaius < 1 || m_nLaius > 1024)
                {
                    MessageBox.Show("Laius 1 - 1024!");
                    LaiusBoks.Focus();
                    return;
                }
            }
            catch
            {
                MessageBox.Show("Täisarv reguleerib!");
                LaiusBoks.Focus();
                return;
            }

            try
            {
                m_nKõrgus = Int32.Parse(KõrgusBoks.Text);
                if (m_nKõrgus < 1 || m_nKõrgus > 1024)
                {
                    MessageBox.Show("Kõrgus 1 - 1024!");
                    KõrgusBoks.Focus();
                    return;
                }
            }
            catch
            {
                MessageBox.Show("Täisarv reguleerib!");
                KõrgusBoks.Focus();
                return;
            }

            DialogResult = DialogResult.OK;
        }

        public int Laius
        {
            get { return m_nLaius; }
        }

        public int Kõrgus
        {
            get { return m_nKõrgus; }
        }
    }
}
