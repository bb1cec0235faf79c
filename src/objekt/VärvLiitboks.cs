/*
 * Owner-drawn combo-like control that shows one Win32 colour value, or the text "Automaatne" for
 * the value 0x0FFFFFFF, and opens a VärviMärkija in a drop-down when clicked or when Space, Enter,
 * Up or Down is pressed. Each opening builds a new picker seeded with the current value. A choice
 * made in it comes back through VärvKlikkidaSündmus and is written through the Värv property,
 * which repaints.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CNotepad.objekt
{
	public class VärvLiitboks : System.Windows.Forms.Control
	{
		private int m_nVärv;
		private Font m_fTekst;

		public VärvLiitboks()
		{
			this.Height = 24;
			m_fTekst = new Font("Arial", 10);
			Paint += new PaintEventHandler(VärvLiitboks_Paint);
			MouseDown += new MouseEventHandler(VärvLiitboks_MouseDown);
			KeyDown += new KeyEventHandler(VärvLiitboks_KeyDown);
			GotFocus += new EventHandler(VärvLiitboks_GotFocus);
			LostFocus += new EventHandler(VärvLiitboks_LostFocus);
		}

		private void VärvLiitboks_LostFocus(object sender, EventArgs e)
		{
			this.Invalidate();
		}

		private void VärvLiitboks_GotFocus(object sender, EventArgs e)
		{
			this.Invalidate();
		}

		protected override bool IsInputKey(Keys keyData)
		{
			// Shift is cleared first so Shift+Up and Shift+Down also count; returning true lets
			// the arrows reach VärvLiitboks_KeyDown instead of moving focus.
			keyData &= ~Keys.Shift;
			if(keyData == Keys.Up || keyData == Keys.Down)
			{
				return true;
			}

			return base.IsInputKey(keyData);
		}

		private void VärvLiitboks_KeyDown(object sender, KeyEventArgs e)
		{
			switch(e.KeyCode)
			{
				case Keys.Space:
				case Keys.Enter:
				case Keys.Up:
				case Keys.Down:
					KuvaMärkija();
					break;
			}
		}

		private void VärvLiitboks_MouseDown(object sender, MouseEventArgs e)
		{
			KuvaMärkija();
		}

		private void KuvaMärkija()
		{
			VärviMärkija cMärkija = new VärviMärkija(false);
			cMärkija.Värv = m_nVärv;

			ToolStripDropDown cMenüü = new ToolStripDropDown();
			cMenüü.Margin = Padding.Empty;
			cMenüü.Padding = Padding.Empty;
		
			ToolStripControlHost cMärkijaHost = new ToolStripControlHost(cMärkija);
			cMärkijaHost.Margin = Padding.Empty;
			cMärkijaHost.Padding = Padding.Empty;

			cMenüü.Items.Add(cMärkijaHost);
			cMenüü.Show(this, new Point(0, this.Height));
			cMärkija.Focus();

			// The picker raises its event only on a later click or key, so subscribing after Show
			// still catches the choice.
			cMärkija.VärvKlikkidaSündmus += new VärvKlikkida(Märkija_VärvKlikkidaSündmus);
		}

		private void Märkija_VärvKlikkidaSündmus(int nVärv)
		{
			Värv = nVärv;
		}

		public int Värv
		{
			get
			{
				return m_nVärv;
			}
			set
			{
				m_nVärv = value;
				Invalidate();
			}
		}

		private void VärvLiitboks_Paint(object sender, PaintEventArgs e)
		{
			Joonista(e.Graphics);
		}

		private void Joonista(Graphics g)
		{
			Size cS = this.ClientSize;
			
			System.Windows.Forms.ControlPaint.DrawBorder(g, this.ClientRectangle, Color.FromArgb(192, 192, 192), ButtonBorderStyle.Solid);

			// The button is a square of side Height-2 at the right and the text area takes the
			// rest: with a 120x24 client area, text is (1,1,96,22) and the button is (97,1,22,22).
			Rectangle rTekst = new Rectangle(1, 1, cS.Width - cS.Height, cS.Height - 2);
			Rectangle rNupp = new Rectangle(cS.Width - cS.Height + 1, 1, cS.Height - 2, cS.Height - 2);

			System.Windows.Forms.ControlPaint.DrawComboButton(g, rNupp, ButtonState.Normal);

			using(SolidBrush cValge = new SolidBrush(Color.FromArgb(255, 255, 255)))
				g.FillRectangle(cValge, rTekst);

			if(m_nVärv == 0x0FFFFFFF)
			{
				StringFormat sf = new StringFormat();
				sf.Alignment = StringAlignment.Center;
				sf.LineAlignment = StringAlignment.Center;

				g.DrawString("Automaatne", m_fTekst, SystemBrushes.WindowText, rTekst, sf);
			}
			else
			{
				// The value is read as a Win32 COLORREF, and the swatch is inset 2 pixels inside
				// the white text area.
				Color clColor = System.Drawing.ColorTranslator.FromWin32(m_nVärv);
				using(SolidBrush cPintsel = new SolidBrush(clColor))
					g.FillRectangle(cPintsel, new Rectangle(rTekst.Left + 2, rTekst.Top + 2, rTekst.Width - 4, rTekst.Height - 4));
			}

			if(Focused)
			{
				Rectangle rFokus = rTekst;
				rFokus.Inflate(-1, -1);
				System.Windows.Forms.ControlPaint.DrawFocusRectangle(g, rFokus);
			}
		}
	}
}
