/*
 * Measures a tab element and paints its background, the same way as the '¶' element. The width
 * comes from the TooKiri(nSuum, true) font, and the height and ascent from the (nSuum, false)
 * font. Each is taken as the text extent of '\t' on a scratch bitmap's DC. Joonista fills the
 * selection color, or m_nEsiletõst when it is not 0x0FFFFFFF, and draws no glyph. The fill width
 * comes from m_cSuurus, so ArvutaSuurus must run first.
 */
using System;
using System.Drawing;

namespace CNotepad.tekst
{
    public class ELTAB : ELEMENT
    {
        /// <summary>
        /// nSuum reaches the fonts only through TooKiri.
        /// </summary>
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
            // The width is whatever extent the font reports for a lone '\t' character; no tab
            // stops are applied here.
            WIN32.GetTextExtentPoint(hDC, '\t'.ToString(), '\t'.ToString().Length, ref sz);

            // Salvestame need
            m_cSuurus.Width = sz.Width;

            // Puhastame kasutatud asjad 
            WIN32.SelectObject(hDC, pv);
            // The font handle is deselected first and only then deleted.
            WIN32.DeleteObject(ft);

            fn = m_KIRI.TooKiri(nSuum, false);
            ft = fn.ToHfont();
            pv = WIN32.SelectObject(hDC, ft);

            // Võtame suuruse
            sz = new Size();
            WIN32.GetTextExtentPoint(hDC, '\t'.ToString(), '\t'.ToString().Length, ref sz);

            // Salvestame need
            m_cSuurus.Height = sz.Height;

            // Võtame alusjoone info
            WIN32.TEXTMETRIC tm;
            // The ascent of the second font is stored in m_nTõus.
            WIN32.GetTextMetrics(hDC, out tm);
            m_nTõus = tm.tmAscent;

            // Puhastame kasutatud asjad 
            WIN32.SelectObject(hDC, pv);
            WIN32.DeleteObject(ft);

            // The HDC is released before the Graphics and the bitmap are disposed.
            gr.ReleaseHdc();
            gr.Dispose();
            bm.Dispose();
        }

        // Joonistustööriistad
        public void Joonista(Point ptNihe,
            IntPtr hDC,
            int nKõrgus,
            int nTekstKõrgus,
            bool bValitud)
        {
            // Teeme taustavärvi

            if (bValitud)
            {
                Point ptTemp = new Point(this.m_ptPositsioon.X + ptNihe.X, this.m_ptPositsioon.Y + ptNihe.Y);

                // Kui on erinev ridadele, siis peame nihutama
                int nTemp = 0;
                // Shifts the fill to the row bottom: nKõrgus 18 with nTekstKõrgus 18 gives no
                // shift, while nKõrgus 22 gives 4.
                if (nKõrgus > nTekstKõrgus)
                {
                    nTemp += nKõrgus - nTekstKõrgus;
                }

                // The band is m_cSuurus.Width wide and nTekstKõrgus tall, not the element's own
                // height.
                WIN32.RECT textrt = new WIN32.RECT(
                            ptTemp.X,
                            ptTemp.Y + nTemp,
                            ptTemp.X + m_cSuurus.Width,
                            ptTemp.Y + nTemp + nTekstKõrgus);

                IntPtr hp_new = WIN32.CreateSolidBrush(ColorTranslator.ToWin32(SystemColors.Highlight));
                WIN32.FillRect(hDC, ref textrt, hp_new);
                WIN32.DeleteObject(hp_new);
            }
            else if (this.m_nEsiletõst != 0x0FFFFFFF)
            {
                Point ptTemp = new Point(this.m_ptPositsioon.X + ptNihe.X, this.m_ptPositsioon.Y + ptNihe.Y);

                // Kui on erinev ridadele, siis peame nihutama
                int nTemp = 0;
                if (nKõrgus > nTekstKõrgus)
                {
                    nTemp += nKõrgus - nTekstKõrgus;
                }

                WIN32.RECT textrt = new WIN32.RECT(
                            ptTemp.X,
                            ptTemp.Y + nTemp,
                            ptTemp.X + m_cSuurus.Width,
                            ptTemp.Y + nTemp + nTekstKõrgus);

                // Reached only when not selected; the stored value goes to CreateSolidBrush as is.
                IntPtr hp_new = WIN32.CreateSolidBrush(m_nEsiletõst);
                WIN32.FillRect(hDC, ref textrt, hp_new);
                WIN32.DeleteObject(hp_new);
            }
        }
    }
}
