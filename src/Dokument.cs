using System;
using System.Reflection;
using System.Windows.Forms;
using CNotepad.tekst;

namespace CNotepad
{
    /// <summary>
    /// Dokumendiaken: Raami MDI alamaken, mille täidab üks TekstiboksÜmbris.
    /// </summary>
    public class Dokument : Form
    {
        public Raam m_cRaam;
        public TekstiboksÜmbris m_cÜmbris;

        public Dokument(Raam cRaam)
        {
            m_cRaam = cRaam;
            m_cÜmbris = new TekstiboksÜmbris(this);
            m_cÜmbris.Dock = DockStyle.Fill;
            Controls.Add(m_cÜmbris);
            Text = m_cÜmbris.m_strTiitel;
            Activated += new EventHandler(this.Dokument_Activated);
            Shown += new EventHandler(this.Dokument_Activated);
            FormClosing += new FormClosingEventHandler(this.Dokument_FormClosing);
            FormClosed += new FormClosedEventHandler(this.Dokument_FormClosed);
        }

        /// <summary>
        /// The text box takes the focus, so typing reaches it and the bars follow it.
        /// </summary>
        private void Dokument_Activated(object sender, EventArgs e)
        {
            m_cÜmbris.Focus();
        }

        /// <summary>
        /// Sulge answers true to keep the window open: the Cancel of the unsaved-changes question,
        /// also when Raam itself closes.
        /// </summary>
        private void Dokument_FormClosing(object sender, FormClosingEventArgs e)
        {
            e.Cancel = m_cÜmbris.Sulge();
        }

        /// <summary>
        /// Mono raises no MdiChildActivate when the last document closes: the window raises it
        /// then, so Raam returns the bars to the no-document state.
        /// </summary>
        private void Dokument_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (m_cRaam.ActiveMdiChild == null)
            {
                typeof(Form).GetMethod("OnMdiChildActivate", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(m_cRaam, new object[] { EventArgs.Empty });
            }
        }
    }
}
