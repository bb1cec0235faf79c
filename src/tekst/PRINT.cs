using System;
using System.Collections.Generic;
using System.Drawing;

namespace CNotepad.tekst
{
    /// <summary>
    /// Print preview and printing: its own copy of a document, laid out at the page width, split
    /// into pages and drawn page by page the way TekstiboksÜmbris draws, without selection or caret.
    /// </summary>
    public class PRINT
    {
        private List<PARAGRAAF> m_arrPARAGRAAF = new List<PARAGRAAF>();
        private List<RIDA> m_arrRIDA = new List<RIDA>();
        /// <summary>One entry a page: the rows on it.</summary>
        public List<List<RIDA>> m_arrLEHEALA = new List<List<RIDA>>();
        /// <summary>The printer-to-screen ratio as a percentage, the copy's zoom.</summary>
        public int m_nSuum = 100;
        /// <summary>The printer-to-screen ratio; Raam scales the margins by it.</summary>
        public float m_fSuum = 1;

        public void TeeKoopia(List<PARAGRAAF> arrPARAGRAAF, int nSuum)
        {
            m_nSuum = nSuum;
            m_arrPARAGRAAF = KOOPIA.Kopeeri(arrPARAGRAAF);
            foreach (PARAGRAAF cParagraaf in m_arrPARAGRAAF)
            {
                KOOPIA.Mõõda(cParagraaf, nSuum);
            }
        }

        public void JoondaParagraafid(int nLaius)
        {
            m_arrRIDA = new List<RIDA>();
            foreach (PARAGRAAF cParagraaf in m_arrPARAGRAAF)
            {
                RIDA cRida = new RIDA();
                cRida.m_PARAGRAAF = cParagraaf;
                m_arrRIDA.Add(cRida);
                cParagraaf.ReastaRead(m_arrRIDA, nLaius);
            }
        }

        /// <summary>
        /// Splits the rows into pages of nKõrgus. A row that does not fit on an empty page gets
        /// that page to itself, so the split always ends.
        /// </summary>
        public void ArvutaAlad(int nKõrgus)
        {
            m_arrLEHEALA = new List<List<RIDA>>();
            List<RIDA> arrLeht = null;
            int nY = 0;
            foreach (RIDA cRida in m_arrRIDA)
            {
                if (arrLeht == null || (arrLeht.Count > 0 && nY + cRida.m_nKõrgus > nKõrgus))
                {
                    arrLeht = new List<RIDA>();
                    m_arrLEHEALA.Add(arrLeht);
                    nY = 0;
                }
                arrLeht.Add(cRida);
                nY += cRida.m_nKõrgus;
            }
        }

        /// <summary>
        /// Draws page nLeht, counted from 0, with its top-left corner at ptAlgus, through the
        /// elements' Joonista on g's HDC.
        /// </summary>
        public void Joonista(Graphics g, Point ptAlgus, int nSuum, int nLeht)
        {
            // The page is laid out in the printer's dots, at the screen's resolution times m_fSuum.
            // A page of another resolution (Mono's preview: a hundredth of an inch a pixel) gets
            // the page drawn at the printer's and scaled onto it, as a printer's DC would show it.
            Bitmap bmEkraan = new Bitmap(1, 1);
            Graphics gEkraan = Graphics.FromImage(bmEkraan);
            float fDpi = gEkraan.DpiX * m_fSuum;
            gEkraan.Dispose();
            bmEkraan.Dispose();
            if (Math.Abs(g.DpiX - fDpi) >= 1)
            {
                SizeF cLeht = g.VisibleClipBounds.Size;
                using (Bitmap bmLeht = new Bitmap((int)(cLeht.Width * fDpi / 100), (int)(cLeht.Height * fDpi / 100)))
                {
                    bmLeht.SetResolution(fDpi, fDpi);
                    using (Graphics gLeht = Graphics.FromImage(bmLeht))
                    {
                        Joonista(gLeht, ptAlgus, nSuum, nLeht);
                    }
                    g.DrawImage(bmLeht, new RectangleF(PointF.Empty, cLeht));
                }
                return;
            }
            IntPtr hdc = g.GetHdc();
            KIRI cKiri = null;
            IntPtr hFont = IntPtr.Zero;
            IntPtr hFontLama = IntPtr.Zero;
            Point cRidaAlgus = ptAlgus;
            foreach (RIDA cRida in m_arrLEHEALA[nLeht])
            {
                foreach (ELEMENT cElement in cRida.m_arrELEMENT)
                {
                    if (cKiri == null || cKiri.Võrdle(cElement.m_KIRI) == false)
                    {
                        if (cKiri != null)
                        {
                            WIN32.SelectObject(hdc, hFontLama);
                            WIN32.DeleteObject(hFont);
                        }
                        cKiri = cElement.m_KIRI;
                        hFont = cKiri.TooKiri(nSuum, true).ToHfont();
                        hFontLama = WIN32.SelectObject(hdc, hFont);
                    }
                    if (cElement.GetType() == typeof(ELMÄRK))
                    {
                        ((ELMÄRK)cElement).Joonista(cRidaAlgus, hdc, cRida.m_nTõus, cRida.m_nKõrgus, cRida.m_nTekstiKõrgus, false);
                    }
                    else if (cElement.GetType() == typeof(ELPILT))
                    {
                        ((ELPILT)cElement).Joonista(cRidaAlgus, hdc, cRida.m_nKõrgus, false);
                    }
                    else if (cElement.GetType() == typeof(ELTAB))
                    {
                        ((ELTAB)cElement).Joonista(cRidaAlgus, hdc, cRida.m_nKõrgus, cRida.m_nTekstiKõrgus, false);
                    }
                    else if (cElement.GetType() == typeof(ELENTER))
                    {
                        ((ELENTER)cElement).Joonista(cRidaAlgus, hdc, cRida.m_nKõrgus, cRida.m_nTekstiKõrgus, false);
                    }
                }
                cRidaAlgus.Y += cRida.m_nKõrgus;
            }
            if (cKiri != null)
            {
                WIN32.SelectObject(hdc, hFontLama);
                WIN32.DeleteObject(hFont);
            }
            g.ReleaseHdc();
        }
    }
}
