/*
 * Colour picker control drawn as one wide "Automaatne" cell ("Puudub" when built for a
 * background), a 4x4 grid of 16 fixed colours, and one wide "Kohandatud" cell that opens a
 * ColorDialog. Cells share one index: 0 is the top cell, 1 to 16 the grid in row order, 17 the
 * bottom cell and -1 none. Mouse and keyboard move m_nValitud, SätiVärv turns the chosen index
 * into a Win32 colour in m_nVärv, VärvKlikkidaSündmus reports it, and the hosting drop-down is
 * closed and disposed. The Värv setter works the other way, mapping a value back to its cell.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace CNotepad.objekt
{
	public class VärviMärkija : System.Windows.Forms.Control
	{
		public event VärvKlikkida VärvKlikkidaSündmus;
		/// <summary>
		/// Hit areas of the top and bottom wide cells; both span the four grid columns and the
		/// three gaps between them.
		/// </summary>
		private Rectangle m_rAuto, m_rKohandatud;
		private Color[] m_arrVÄRV = new Color[]
			{
				Color.FromArgb(0, 0, 0), Color.FromArgb(192, 192, 192), Color.FromArgb(128, 128, 128), Color.FromArgb(255, 255, 255),
				Color.FromArgb(128, 0, 0), Color.FromArgb(255, 0, 0), Color.FromArgb(128, 0, 128), Color.FromArgb(255, 0, 255),
				Color.FromArgb(0, 128, 0), Color.FromArgb(0, 255, 0), Color.FromArgb(128, 128, 0), Color.FromArgb(255, 255, 0),
				Color.FromArgb(0, 0, 128), Color.FromArgb(0, 0, 255), Color.FromArgb(0, 128, 128), Color.FromArgb(0, 255, 255)
			};

		private Rectangle[] m_arrRuut = new Rectangle[16];
		/// <summary>
		/// m_nValitud is the chosen cell and m_nHiirPeal the one under the mouse, both in the 0..17
		/// scheme with -1 for none; painting treats them separately, and the hovered look wins.
		/// </summary>
		private int m_nValitud, m_nHiirPeal;
		private Size m_cNupp;
		private Font m_fTekst;
		private int m_nVahe;
		/// <summary>
		/// Colour of the bottom cell, kept between ColorDialog openings as the dialog's starting
		/// colour.
		/// </summary>
		private Color m_clKohandatud = Color.Empty;
		private int m_nVärv;
		private bool m_bTaustaMärkija;
		
		public VärviMärkija(bool bTaustaMärkija)
		{
			m_bTaustaMärkija = bTaustaMärkija;

			m_cNupp = new Size(24, 24);

			m_nValitud = -1;
			m_nHiirPeal = -1;

			m_fTekst = new Font("Arial", 10);
	
			m_nVahe = 2;
			
			Bitmap bmp = new Bitmap(1, 1);
			Graphics g = Graphics.FromImage(bmp);
			// Cells must fit one line of the label font: if that text height plus 1 exceeds 24,
			// every cell grows to that size plus 4, still square.
			int nKoht = ((int)g.MeasureString(" ", m_fTekst).Height) + 1;
			g.Dispose();
			bmp.Dispose();

			if(m_cNupp.Height < nKoht)
			{
				m_cNupp = new Size(nKoht + 4, nKoht + 4);
			}

			int vy = m_nVahe;
			int vx = m_nVahe;

			this.m_rAuto = new Rectangle(vx, vy, m_cNupp.Width * 4 + m_nVahe * 3, m_cNupp.Height);
			vy += m_cNupp.Height + m_nVahe;

			int i = 0;
			for(int nRida = 0; nRida < 4; nRida++)
			{
				vx = m_nVahe;
				
				for(int nVeerg = 0; nVeerg < 4; nVeerg++)
				{
					m_arrRuut[i] = new Rectangle(vx, vy, m_cNupp.Width, m_cNupp.Height);
					vx += m_cNupp.Width + m_nVahe;

					i++;
				}

				vy += m_cNupp.Height + m_nVahe;
			}

			vx = m_nVahe;
			this.m_rKohandatud = new Rectangle(vx, vy, m_cNupp.Width * 4 + m_nVahe * 3, m_cNupp.Height);
			vy += m_cNupp.Height + m_nVahe;

			// With 24-pixel cells and a 2-pixel gap, the rows end at y 158 (2 plus six cells of
			// 26) and the width is 4*24 + 5*2 = 106, leaving a 2-pixel margin on both sides.
			this.Size = new Size(m_cNupp.Width * 4 + m_nVahe * 5, vy);

			Paint += new PaintEventHandler(VärviMärkija_Paint);
			MouseMove += new MouseEventHandler(VärviMärkija_MouseMove);
			MouseLeave += new EventHandler(VärviMärkija_MouseLeave);
			KeyDown += new KeyEventHandler(VärviMärkija_KeyDown);
			MouseDown += new MouseEventHandler(VärviMärkija_MouseDown);
			MouseUp += new MouseEventHandler(VärviMärkija_MouseUp);
		}

		private void VärviMärkija_MouseUp(object sender, MouseEventArgs e)
		{
			// A selection is made on mouse-up, and only if the pointer is released over a cell;
			// MouseDown only highlights.
			if(m_rAuto.Contains(e.Location))
			{
				m_nValitud = 0;
				SätiVärv();
				if(VärvKlikkidaSündmus != null) VärvKlikkidaSündmus(Värv);
				// The parent drop-down is closed, which gives back the keyboard it holds, and then
				// disposed, so the picker cannot be reused after a choice.
				SulgeMenüü();
				this.Parent.Dispose();
			}
			else if(m_rKohandatud.Contains(e.Location))
			{
				m_nValitud = 17;
				
				ColorDialog cd = new ColorDialog();
				cd.Color = m_clKohandatud;
				if(cd.ShowDialog() == DialogResult.OK)
				{
					m_clKohandatud = cd.Color;
				}
				
				// SätiVärv runs whether or not the dialog returned OK, so a cancel reports the
				// colour last kept in m_clKohandatud.
				SätiVärv();
				if(VärvKlikkidaSündmus != null) VärvKlikkidaSündmus(Värv);
				SulgeMenüü();
				this.Parent.Dispose();
			}
			else
			{
				for(int i = 0; i < m_arrRuut.Length; i++)
				{
					if(m_arrRuut[i].Contains(e.Location))
					{
						m_nValitud = i + 1;
						SätiVärv();
						if(VärvKlikkidaSündmus != null) VärvKlikkidaSündmus(Värv);
						SulgeMenüü();
						this.Parent.Dispose();
						return;
					}
				}
			}
		}

		private void VärviMärkija_MouseDown(object sender, MouseEventArgs e)
		{
			if(m_rAuto.Contains(e.Location))
			{
				m_nValitud = 0;
				Värskenda();
			}
			else if(m_rKohandatud.Contains(e.Location))
			{
				m_nValitud = 17;
				Värskenda();
			}
			else
			{
				for(int i = 0; i < m_arrRuut.Length; i++)
				{
					if(m_arrRuut[i].Contains(e.Location))
					{
						m_nValitud = i + 1;
						Värskenda();
						return;
					}
				}
			}
		}

		protected override bool IsInputKey(Keys keyData)
		{
			keyData &= ~Keys.Shift;
			if(keyData == Keys.Left || keyData == Keys.Right || keyData == Keys.Up || keyData == Keys.Down) 
			{
				return true;
			}

			return base.IsInputKey(keyData);
		}

		private void VärviMärkija_KeyDown(object sender, KeyEventArgs e)
		{
			// The first key of any kind only highlights the top cell; movement starts from the
			// next key.
			if(m_nValitud == -1)
			{
				m_nValitud = 0;
				Värskenda();
			}
			else
			{
				switch(e.KeyCode)
				{
					// Left and Right walk the index 0..17 straight through, crossing row ends; Up
					// and Down step by 4, so Down from the top cell (0) reaches 4, the last cell
					// of the first grid row.
					case Keys.Left:
						if(m_nValitud > 0)
						{
							m_nValitud--;
							Värskenda();
						}
						break;
					
					case Keys.Right:
						if(m_nValitud < 17)
						{
							m_nValitud++;
							Värskenda();
						}
						break;
					
					case Keys.Up:
						if(m_nValitud - 4 >= 0)
						{
							m_nValitud -= 4;
							Värskenda();
						}
						break;
					
					case Keys.Down:
						if(m_nValitud + 4 <= 17)
						{
							m_nValitud += 4;
							Värskenda();
						}
						break;
					
					case Keys.Enter:
					case Keys.Space:
						// Unlike the mouse path, SätiVärv is called here only on OK, so a
						// cancelled dialog reports the unchanged m_nVärv.
						if(m_nValitud == 17)
						{
							ColorDialog cd = new ColorDialog();
							cd.Color = m_clKohandatud;
							if(cd.ShowDialog() == DialogResult.OK)
							{
								m_clKohandatud = cd.Color;
								SätiVärv();
							}
							if(VärvKlikkidaSündmus != null) VärvKlikkidaSündmus(Värv);
							SulgeMenüü();
							this.Parent.Dispose();
						}
						else if(m_nValitud != -1)
						{
							SätiVärv();
							if(VärvKlikkidaSündmus != null) VärvKlikkidaSündmus(Värv);
							SulgeMenüü();
							this.Parent.Dispose();
						}
						break;
				}
			}
		}

		/// <summary>
		/// Closes the parent drop-down as its Escape key does. Under Mono only that path gives
		/// back the keyboard the open drop-down holds: after Close alone, the next key or click
		/// is sent to the disposed drop-down and the program ends.
		/// </summary>
		private void SulgeMenüü()
		{
			// 0x0100 is the Win32 WM_KEYDOWN message; passing it straight to PreProcessMessage
			// runs the drop-down's own Escape handling.
			Message m = Message.Create(this.Parent.Handle, 0x0100, (IntPtr)Keys.Escape, IntPtr.Zero);
			this.Parent.PreProcessMessage(ref m);
		}

		private void VärviMärkija_MouseLeave(object sender, EventArgs e)
		{
			m_nHiirPeal = -1;
			Värskenda();
		}

		private void VärviMärkija_MouseMove(object sender, MouseEventArgs e)
		{
			if(m_rAuto.Contains(e.Location))
			{
				m_nHiirPeal = 0;
				Värskenda();
			}
			else if(m_rKohandatud.Contains(e.Location))
			{
				m_nHiirPeal = 17;
				Värskenda();
			}
			else
			{
				for(int i = 0; i < m_arrRuut.Length; i++)
				{
					if(m_arrRuut[i].Contains(e.Location))
					{
						m_nHiirPeal = i + 1;
						Värskenda();
						return;
					}
				}
				// A point in a gap between cells clears the hover.
				m_nHiirPeal = -1;
				Värskenda();
			}
		}

		private void Värskenda() 
		{
			this.Invalidate();
		}

		private void VärviMärkija_Paint(object sender, PaintEventArgs e)
		{
			Joonista(e.Graphics);
		}

		private void Joonista(Graphics g)
		{
			if(m_bTaustaMärkija)
			{
				JoonistaRuut(g, m_nValitud == 0, m_nHiirPeal == 0, m_rAuto, Color.Empty, "Puudub");
			}
			else
			{
				JoonistaRuut(g, m_nValitud == 0, m_nHiirPeal == 0, m_rAuto, Color.Empty, "Automaatne");
			}

			for(int i = 0; i < m_arrRuut.Length; i++)
			{
				JoonistaRuut(g, m_nValitud == i + 1, m_nHiirPeal == i + 1, m_arrRuut[i], m_arrVÄRV[i], "");
			}

			JoonistaRuut(g, m_nValitud == 17, m_nHiirPeal == 17, m_rKohandatud, Color.Empty, "Kohandatud");
		}

		private void JoonistaRuut(Graphics g, bool bValitud, bool bHiirPeal, Rectangle rRuut, Color clVärv, string strPealdis)
		{
			// Color.Empty marks the text cells, which get the window background; the palette has
			// no empty entry.
			if(clVärv == Color.Empty)
			{
				g.FillRectangle(SystemBrushes.Window, rRuut);
			}
			else
			{
				using(SolidBrush cPintsel = new SolidBrush(clVärv))
					g.FillRectangle(cPintsel, rRuut);
			}
			
			if(bHiirPeal)
			{
				System.Windows.Forms.ControlPaint.DrawBorder3D(g, rRuut, Border3DStyle.RaisedOuter);
			}
			else if(bValitud)
			{
				System.Windows.Forms.ControlPaint.DrawBorder3D(g, rRuut, Border3DStyle.Raised);
			}
			else
			{
				System.Windows.Forms.ControlPaint.DrawBorder3D(g, rRuut, Border3DStyle.Sunken);
			}

			StringFormat sf = new StringFormat();
			sf.Alignment = StringAlignment.Center;
			sf.LineAlignment = StringAlignment.Center;

			g.DrawString(strPealdis, m_fTekst, SystemBrushes.WindowText, rRuut, sf);
		}

		private void SätiVärv()
		{
			if(m_nValitud == -1)
			{
				return;
			}

			if(m_nValitud == 0)
			{
				// 0x0FFFFFFF is the value this class and VärvLiitboks share for the top cell.
				this.m_nVärv = 0x0FFFFFFF;
			}
			else if(m_nValitud == 17)
			{
				this.m_nVärv = System.Drawing.ColorTranslator.ToWin32(m_clKohandatud);
			}
			else
			{
				// ToWin32 keeps only red, green and blue, packed as red + green*256 + blue*65536;
				// pure red from cell 6 gives 255.
				this.m_nVärv = System.Drawing.ColorTranslator.ToWin32(m_arrVÄRV[m_nValitud - 1]);
			}
		}

		[Browsable(false)]
		public int Värv
		{
			get
			{
				return m_nVärv;
			}
			set
			{
				m_nVärv = value;
				// Any value other than 0x0FFFFFFF first selects the bottom cell and stores the
				// colour there; the loop then moves the selection to a palette cell with the same
				// red, green and blue, so 255 selects cell 6. Alpha is not compared.
				if(m_nVärv != 0x0FFFFFFF)
				{
					m_clKohandatud = System.Drawing.ColorTranslator.FromWin32(m_nVärv);
					m_nValitud = 17;
					for(int i = 0; i < m_arrVÄRV.Length; i++)
					{
						if(m_arrVÄRV[i].R == m_clKohandatud.R && m_arrVÄRV[i].G == m_clKohandatud.G && m_arrVÄRV[i].B == m_clKohandatud.B)
						{
							m_nValitud = i + 1;
						}
					}
				}
				else
				{
					// For the top-cell value, the bottom cell's colour resets to black.
					m_clKohandatud = Color.FromArgb(0, 0, 0);
					m_nValitud = 0;
				}
				Värskenda();
			}
		}
	}
}
