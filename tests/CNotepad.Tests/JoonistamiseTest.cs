/*
 * Checks measuring and drawing. ELMÄRK sizes are checked at different font sizes.
 * TekstiboksÜmbris.Joonista is checked for the pixels it paints for text, selection, highlight and
 * a pasted picture. PRINT is checked for how it copies paragraphs, lays them out to a page width
 * and splits rows into pages. Drawing goes into an off-screen Bitmap, and Loe counts the pixels
 * that pass a colour test, so the assertions use counts and thresholds rather than exact images.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CNotepad.tekst;
using Xunit;

namespace CNotepad.Tests
{
    public class JoonistamiseTest : RaamiTest
    {
        /// <summary>
        /// Counts the pixels that satisfy the predicate; the result is compared with thresholds or
        /// with exact areas such as 12 × 12 = 144.
        /// </summary>
        static int Loe(Bitmap bm, Func<Color, bool> tingimus)
        {
            int n = 0;
            for (int x = 0; x < bm.Width; x++)
                for (int y = 0; y < bm.Height; y++)
                    if (tingimus(bm.GetPixel(x, y))) n++;
            return n;
        }

        static Bitmap Joonista(TekstiboksÜmbris cÜmbris)
        {
            // The bitmap has the view's client size, so Joonista paints the same area it would
            // paint on screen.
            Bitmap bm = new Bitmap(cÜmbris.m_cVaade.ClientSize.Width, cÜmbris.m_cVaade.ClientSize.Height);
            using (Graphics g = Graphics.FromImage(bm)) cÜmbris.Joonista(g);
            return bm;
        }

        [Fact]
        public void Märgi_mõõt_on_fondi_oma_ja_kasvab_suurusega()
        {
            ELMÄRK cMärk = new ELMÄRK();
            cMärk.m_sMärk = 'W';
            // The argument is the zoom percentage, here 100; the default size is 12, so setting 24
            // doubles it.
            cMärk.ArvutaSuurus(100);
            Size cVäike = cMärk.m_cSuurus;
            int nTõus = cMärk.m_nTõus;
            cMärk.m_KIRI.m_nSuurus = 24;
            cMärk.ArvutaSuurus(100);
            Assert.True(cVäike.Width > 0 && cVäike.Height > 0 && nTõus > 0 && nTõus < cVäike.Height);
            // Doubling the point size must double the width of W, within 2 pixels of rounding.
            Assert.InRange(cMärk.m_cSuurus.Width, 2 * cVäike.Width - 2, 2 * cVäike.Width + 2);
            Assert.True(cMärk.m_cSuurus.Height > cVäike.Height && cMärk.m_nTõus > nTõus);
            // A new ELMÄRK with its default character must still get a positive width, narrower
            // than W.
            ELMÄRK cTühik = new ELMÄRK();
            cTühik.ArvutaSuurus(100);
            Assert.True(cTühik.m_cSuurus.Width > 0 && cTühik.m_cSuurus.Width < cVäike.Width);
            cMärk.m_KIRI.m_bÜlaindeks = true;
            cMärk.ArvutaSuurus(100);
            // With superscript on, m_nIndeksKõrgus must stay below the full character height.
            Assert.True(cMärk.m_nIndeksKõrgus < cMärk.m_cSuurus.Height);
        }

        [Fact]
        public void Joonista_näitab_teksti_valikut_esiletõstu_ja_pilti()
        {
            TekstiboksÜmbris cÜmbris = Abi.Uus(m_cRaam).m_cÜmbris;
            Abi.Kirjuta(cÜmbris, "Tere");
            Bitmap bm = Joonista(cÜmbris);
            // Dark pixels show the text was drawn, and a corner far from the text must keep the
            // window background colour.
            Assert.True(Loe(bm, c => c.R < 100 && c.G < 100 && c.B < 100) > 20);
            Assert.Equal(SystemColors.Window.ToArgb(), bm.GetPixel(bm.Width - 5, bm.Height - 5).ToArgb());

            cÜmbris.ValiKõik();
            Assert.True(Loe(Joonista(cÜmbris), c => c.ToArgb() == SystemColors.Highlight.ToArgb()) > 50);

            // The highlight colour is passed as a Win32 colour value; Escape drops the selection
            // before drawing, so the yellow count measures the highlight, not the selection
            // colour.
            cÜmbris.VormindaEsiletõst(ColorTranslator.ToWin32(Color.Yellow));
            Abi.Klahv(cÜmbris, Keys.Escape);
            Assert.True(Loe(Joonista(cÜmbris), c => c.ToArgb() == Color.Yellow.ToArgb()) > 50);

            Bitmap cPunane = new Bitmap(12, 12);
            using (Graphics g = Graphics.FromImage(cPunane)) g.Clear(Color.Red);
            LÕIKELAUD cSisu = new LÕIKELAUD();
            cSisu.Lisa(cPunane);
            Clipboard.SetData("NOTE", cSisu);
            cÜmbris.KleebiLõikelauast();
            // Exactly 144 red pixels means the 12×12 picture is drawn at its own size at zoom 100
            // and is not clipped.
            Assert.Equal(144, Loe(Joonista(cÜmbris), c => c.ToArgb() == Color.Red.ToArgb()));
        }

        [Fact]
        public void Prindi_koopia_jaotub_lehtedeks_ja_leht_joonistub()
        {
            TekstiboksÜmbris cÜmbris = Abi.Uus(m_cRaam).m_cÜmbris;
            for (int i = 0; i < 30; i++) Abi.Kirjuta(cÜmbris, "Rida number " + i + " mõne sõnaga\n");
            PRINT cPrint = new PRINT();
            // The paragraphs are copied at zoom 100, laid out 600 wide and then split into pages
            // 200 high.
            cPrint.TeeKoopia(cÜmbris.m_arrPARAGRAAF, 100);
            cPrint.JoondaParagraafid(600);
            cPrint.ArvutaAlad(200);
            int nRidu = 0;
            // No page may exceed 200 in total row height; the 31 rows are the 30 typed lines plus
            // the empty paragraph after the last newline.
            foreach (List<RIDA> arrLeht in cPrint.m_arrLEHEALA)
            {
                int nKõrgus = 0;
                foreach (RIDA r in arrLeht) nKõrgus += r.m_nKõrgus;
                Assert.True(nKõrgus <= 200);
                nRidu += arrLeht.Count;
            }
            Assert.Equal(31, nRidu);
            Assert.InRange(cPrint.m_arrLEHEALA.Count, 3, 5);
            // Paginating the same rows again with a height of 800 must put them all on one page.
            cPrint.ArvutaAlad(800);
            Assert.Single(cPrint.m_arrLEHEALA);

            Bitmap bm = new Bitmap(600, 800);
            using (Graphics g = Graphics.FromImage(bm))
            {
                g.Clear(Color.White);
                // Drawing page 0 at m_nSuum must leave many dark pixels; the last check confirms
                // the copy left the document text unchanged.
                cPrint.Joonista(g, new Point(0, 0), cPrint.m_nSuum, 0);
            }
            Assert.True(Loe(bm, c => c.R < 100) > 500);
            Assert.Equal("Rida number 0 mõne sõnaga¶", Abi.Tekst(cÜmbris).Substring(0, 26));
        }

        [Fact]
        public void Prindi_koopia_ilma_lehe_mõõduta_annab_igale_reale_lehe()
        {
            TekstiboksÜmbris cÜmbris = Abi.Uus(m_cRaam).m_cÜmbris;
            Abi.Kirjuta(cÜmbris, "üks kaks\nkolm");
            PRINT cPrint = new PRINT();
            cPrint.TeeKoopia(cÜmbris.m_arrPARAGRAAF, 300);
            // Trace: "üks kaks¶" is 9 elements and "kolm¶" is 5; with the space kept with s and
            // each ¶ kept with the letter before it, this gives 7 + 4 = 11 pages.
            cPrint.JoondaParagraafid(-50);
            cPrint.ArvutaAlad(-80);
            // each element its own row and page, but a space or an enter stays with the one before it
            Assert.Equal(11, cPrint.m_arrLEHEALA.Count);
            // The source keeps the default size 12, so copying at zoom 300 did not change the
            // document's KIRI.
            Assert.Equal(12, cÜmbris.m_arrPARAGRAAF[0].m_arrELEMENT[0].m_KIRI.m_nSuurus);
        }
    }
}
