/*
 * Measures and draws the single character m_sMärk. ArvutaSuurus measures it twice: with the
 * TooKiri(nSuum, true) font for the width and m_nIndeksKõrgus, and with the (nSuum, false) font
 * for the height and ascent; m_nLaius copies the width. Joonista shifts the glyph for baseline,
 * row height and subscript, and fills the background from the unshifted position. It then sets the
 * text color and transparent mode on hDC and writes the character. Joonista reads the sizes
 * ArvutaSuurus stores, so ArvutaSuurus must run first.
 */
using System;
using System.Drawing;

namespace CNotepad.tekst
{
    public class ELMÄRK : ELEMENT
    {
        public char m_sMärk;
        public int m_nLaius;
        /// <summary>
        /// Height from the first measurement; for subscripts it is compared with m_cSuurus.Height.
        /// </summary>
        public int m_nIndeksKõrgus;

        /// <summary>
        /// Starts as a space with no index height until ArvutaSuurus runs.
        /// </summary>
        public ELMÄRK()
        {
            this.m_sMärk = ' ';
            this.m_nIndeksKõrgus = 0;
        }

        public void ArvutaSuurus(int nSuum)
        {
            // Loome vajalikud tööriistad kasutamiseks
            Bitmap bm = new Bitmap(1, 1);
            Graphics gr = Graphics.FromImage(bm);
            IntPtr hDC = gr.GetHdc();

            Font fn = m_KIRI.TooKiri(nSuum, true);
            IntPtr ft = fn.ToHfont();
            IntPtr pv = WIN32.SelectObject(hDC, ft);

            // Võtame suuruse
            Size sz = new Size();
            WIN32.GetTextExtentPoint(hDC, m_sMärk.ToString(), m_sMärk.ToString().Length, ref sz);

            // Salvestame indeksid
            m_cSuurus.Width = sz.Width;
            m_nIndeksKõrgus = sz.Height;

            // Puhastame kasutatud asjad 
            WIN32.SelectObject(hDC, pv);
            WIN32.DeleteObject(ft);

            fn = m_KIRI.TooKiri(nSuum, false);
            ft = fn.ToHfont();
            pv = WIN32.SelectObject(hDC, ft);

            // Võtame suuruse
            sz = new Size();
            WIN32.GetTextExtentPoint(hDC, m_sMärk.ToString(), m_sMärk.ToString().Length, ref sz);

            // Salvestame need
            m_cSuurus.Height = sz.Height;

            // Võtame alusjoone info
            WIN32.TEXTMETRIC tm;
            WIN32.GetTextMetrics(hDC, out tm);
            m_nTõus = tm.tmAscent;

            // Puhastame kasutatud asjad 
            WIN32.SelectObject(hDC, pv);
            WIN32.DeleteObject(ft);

            // m_nLaius holds the same width as m_cSuurus.Width.
            m_nLaius = m_cSuurus.Width;

            gr.ReleaseHdc();
            gr.Dispose();
            bm.Dispose();
        }

        public void Joonista(Point ptNihe,
            IntPtr hDC,
            int nReaTõus,
            int nKõrgus,
            int nTekstKõrgus,
            bool bValitud)
        {
            // Mis on reaalne joonistuskoht?

            Point ptTemp = new Point(this.m_ptPositsioon.X + ptNihe.X, this.m_ptPositsioon.Y + ptNihe.Y);

            // Korrigeerime reaalseid koordinaate ka vastavalt read tõsteväärtusele
            // See muudab vähemalt Arial fontiga asjad tasasemaks
            ptTemp.Y += nReaTõus - m_nTõus;

            // Kui on erinev ridadele, siis peame nihutama
            if (nKõrgus > nTekstKõrgus)
            {
                // This shift adds to the baseline shift above. Row ascent 15 and glyph ascent 12
                // move the glyph down 3; a row taller than the text (nKõrgus 24, nTekstKõrgus 18)
                // moves it 6 more.
                ptTemp.Y += nKõrgus - nTekstKõrgus;
            }

            // Alaindeksil peame koordinaate nihutama, kuna muidu muutuks rea kõrgus
            if (this.m_KIRI.m_bAlaindeks)
            {
                // Moves down by the gap between the two measured heights: 18 and 12 give 6 pixels.
                ptTemp.Y += m_cSuurus.Height - m_nIndeksKõrgus;
            }

            if (bValitud)
            {
                // The fill starts from the unshifted position, so baseline and subscript offsets
                // do not move the background band.
                Point ptTemp2 = new Point(this.m_ptPositsioon.X + ptNihe.X, this.m_ptPositsioon.Y + ptNihe.Y);

                // Kui on erinev ridadele, siis peame nihutama
                int nTemp = 0;
                if (nKõrgus > nTekstKõrgus)
                {
                    nTemp += nKõrgus - nTekstKõrgus;
                }

                // Teeme taustavärvi alla ristküliku
                WIN32.RECT textrt = new WIN32.RECT(
                            ptTemp2.X,
                            ptTemp2.Y + nTemp,
                            ptTemp2.X + m_cSuurus.Width,
                            ptTemp2.Y + nTemp + nTekstKõrgus);
                IntPtr hp_new = WIN32.CreateSolidBrush(ColorTranslator.ToWin32(SystemColors.Highlight));
                WIN32.FillRect(hDC, ref textrt, hp_new);
                WIN32.DeleteObject(hp_new);

                // Selected glyphs use the system highlight text color over the selection fill.
                WIN32.SetTextColor(hDC, ColorTranslator.ToWin32(SystemColors.HighlightText));
            }
            else if (this.m_nEsiletõst != 0x0FFFFFFF)
            {
                Point ptTemp2 = new Point(this.m_ptPositsioon.X + ptNihe.X, this.m_ptPositsioon.Y + ptNihe.Y);

                // Kui on erinev ridadele, siis peame nihutama
                int nTemp = 0;
                if (nKõrgus > nTekstKõrgus)
                {
                    nTemp += nKõrgus - nTekstKõrgus;
                }

                WIN32.RECT textrt = new WIN32.RECT(
                            ptTemp2.X,
                            ptTemp2.Y + nTemp,
                            ptTemp2.X + m_cSuurus.Width,
                            ptTemp2.Y + nTemp + nTekstKõrgus);

                IntPtr hp_new = WIN32.CreateSolidBrush(m_nEsiletõst);
                WIN32.FillRect(hDC, ref textrt, hp_new);
                WIN32.DeleteObject(hp_new);

                // A highlighted glyph keeps its own KIRI text color.
                WIN32.SetTextColor(hDC, ColorTranslator.ToWin32(this.m_KIRI.TooKirjavärv()));
            }
            else
            {
                WIN32.SetTextColor(hDC, ColorTranslator.ToWin32(this.m_KIRI.TooKirjavärv()));
            }

            // Transparent mode keeps TextOut from painting its own background over the fill.
            WIN32.SetBkMode(hDC, WIN32.BkMode.TRANSPARENT);

            // The text color and background mode set here stay on hDC after return.
            WIN32.TextOut(
                hDC,
                ptTemp.X,
                ptTemp.Y,
                m_sMärk.ToString(),
                m_sMärk.ToString().Length);
        }
    }
}
