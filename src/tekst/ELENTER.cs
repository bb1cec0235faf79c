/*
 * Measures a '¶' element and paints its background. ArvutaSuurus works on a throwaway 1x1 bitmap's
 * device context. It takes the width from the font TooKiri gives for (nSuum, true), and the height
 * and ascent from the font for (nSuum, false). Joonista draws no glyph, only a fill: the selection
 * color when bValitud, else m_nEsiletõst unless it holds 0x0FFFFFFF. ArvutaSuurus must run first,
 * since the fill width is m_cSuurus.Width.
 */
using System;
using System.Drawing;

namespace CNotepad.tekst
{
    public class ELENTER : ELEMENT
    {
        public void ArvutaSuurus(int nSuum)
        {
            // Loome vajalikud tööriistad kasutamiseks
            Bitmap bm = new Bitmap(1, 1);
            Graphics gr = Graphics.FromImage(bm);
            // The scratch bitmap supplies a device context for measuring without a window; it is
            // released and disposed at the end.
            IntPtr hDC = gr.GetHdc();

            Font fn = m_KIRI.TooKiri(nSuum, true);
            IntPtr ft = fn.ToHfont();
            // SelectObject returns the font that was selected before, which is put back before the
            // new handle is deleted.
            IntPtr pv = WIN32.SelectObject(hDC, ft);

            // Võtame suuruse
            Size sz = new Size();
            WIN32.GetTextExtentPoint(hDC, '¶'.ToString(), '¶'.ToString().Length, ref sz);

            // Salvestame need
            m_cSuurus.Width = sz.Width;

            // Puhastame kasutatud asjad 
            WIN32.SelectObject(hDC, pv);
            WIN32.DeleteObject(ft);

            // A second font is selected for height and ascent, so width and height can come from
            // different fonts.
            fn = m_KIRI.TooKiri(nSuum, false);
            ft = fn.ToHfont();
            pv = WIN32.SelectObject(hDC, ft);

            // Võtame suuruse
            sz = new Size();
            WIN32.GetTextExtentPoint(hDC, '¶'.ToString(), '¶'.ToString().Length, ref sz);

            // Salvestame need
            m_cSuurus.Height = sz.Height;

            // Võtame alusjoone info
            WIN32.TEXTMETRIC tm;
            WIN32.GetTextMetrics(hDC, out tm);
            // The ascent of the second font is stored in m_nTõus.
            m_nTõus = tm.tmAscent;

            // Puhastame kasutatud asjad 
            WIN32.SelectObject(hDC, pv);
            WIN32.DeleteObject(ft);

            gr.ReleaseHdc();
            gr.Dispose();
            bm.Dispose();
        }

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
                // Bottom-aligns the fill in a taller row: nKõrgus 20 and nTekstKõrgus 16 give
                // nTemp 4, so the rectangle spans Y+4 to Y+20.
                if (nKõrgus > nTekstKõrgus)
                {
                    nTemp += nKõrgus - nTekstKõrgus;
                }

                WIN32.RECT textrt = new WIN32.RECT(
                            ptTemp.X,
                            ptTemp.Y + nTemp,
                            ptTemp.X + m_cSuurus.Width,
                            ptTemp.Y + nTemp + nTekstKõrgus);

                IntPtr hp_new = WIN32.CreateSolidBrush(ColorTranslator.ToWin32(SystemColors.Highlight));
                WIN32.FillRect(hDC, ref textrt, hp_new);
                // The brush is made for this call only and deleted right after filling.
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

                // Selection takes precedence; otherwise m_nEsiletõst goes to CreateSolidBrush
                // unchanged as the color value.
                IntPtr hp_new = WIN32.CreateSolidBrush(m_nEsiletõst);
                WIN32.FillRect(hDC, ref textrt, hp_new);
                WIN32.DeleteObject(hp_new);
            }
        }
    }
}
