/*
 * Exercises one document window: creating it from the standard toolbar, typing and editing with
 * simulated keys, mouse placement, drag selection, double-click word selection, wheel scrolling
 * and word wrapping of a long paragraph. Each test opens the document through Abi helpers and then
 * checks the text model (m_arrPARAGRAAF, m_nKursor) or the status strip rather than pixels. In
 * Abi.Tekst output every paragraph ends with ¶, so a new empty document reads as a single ¶.
 */
using System.Drawing;
using System.Windows.Forms;
using CNotepad.tekst;
using Xunit;

namespace CNotepad.Tests
{
    public class DokumendiTest : RaamiTest
    {
        [Fact]
        public void Uus_dokument_lülitab_ribad_dokumendi_olekusse()
        {
            Abi.Riba(m_cRaam, "m_cStandardRiba").Items[0].PerformClick();
            // DoEvents lets the click create and activate the MDI child before ActiveMdiChild is
            // read.
            Application.DoEvents();
            Dokument cDok = (Dokument)m_cRaam.ActiveMdiChild;
            Assert.Equal("Dokument", cDok.Text);
            Assert.Equal("¶", Abi.Tekst(cDok.m_cÜmbris));
            Assert.True(cDok.m_cÜmbris.Focused);
            Assert.True(Abi.Menüü(m_cRaam, "Fail", 5).Enabled);
            Assert.True(Abi.Riba(m_cRaam, "m_cVormingRiba").Items[3].Enabled);
            Assert.Equal("Liberation Sans", Abi.Riba(m_cRaam, "m_cVormingRiba").Items[0].Text);
        }

        [Fact]
        public void Klahvid_kirjutavad_murravad_kustutavad_ja_liigutavad_kursorit()
        {
            TekstiboksÜmbris cÜmbris = Abi.Uus(m_cRaam).m_cÜmbris;
            Abi.Kirjuta(cÜmbris, "Tere\nilm\tX");
            // The newline splits the text into two paragraphs, each closed by ¶; the cursor ends
            // after X on row 2, column 6 counted from 1 over "ilm\tX".
            Assert.Equal("Tere¶ilm\tX¶", Abi.Tekst(cÜmbris));
            Assert.Equal(2, cÜmbris.m_arrPARAGRAAF.Count);
            ToolStripItemCollection cOlek = Abi.Väli<StatusStrip>(m_cRaam, "m_cOlekuriba").Items;
            Assert.Equal("Rida 2", cOlek[1].Text);
            Assert.Equal("Veerg 6", cOlek[2].Text);

            // Trace of the edits: Back removes X, Home goes to the start of "ilm\t", Delete
            // removes i, Insert turns on overwrite so E replaces l, and the second Insert turns it
            // off again, leaving "Em\t".
            Abi.Klahv(cÜmbris, Keys.Back);                       // X
            Abi.Klahv(cÜmbris, Keys.Home);
            Abi.Klahv(cÜmbris, Keys.Delete);                     // i
            Abi.Klahv(cÜmbris, Keys.Insert);
            Abi.Kirjuta(cÜmbris, "E");                           // overwrites l
            Abi.Klahv(cÜmbris, Keys.Insert);
            Abi.Klahv(cÜmbris, Keys.Up);
            // Up and Down move by horizontal position, so only ranges are asserted; m_nKursor
            // counts across paragraphs, so the second paragraph starts at index 5 after the five
            // elements of "Tere¶".
            Assert.InRange(cÜmbris.m_nKursor, 1, 2);
            Abi.Klahv(cÜmbris, Keys.Down);
            Assert.InRange(cÜmbris.m_nKursor, 5, 7);
            Abi.Klahv(cÜmbris, Keys.Control | Keys.Home);
            Abi.Klahv(cÜmbris, Keys.Right);
            Abi.Kirjuta(cÜmbris, "!");
            // Ctrl+Home then Right puts the cursor after T, so ! is inserted at index 1.
            Assert.Equal("T!ere¶Em\t¶", Abi.Tekst(cÜmbris));

            Abi.Klahv(cÜmbris, Keys.End);
            // End stops before the first ¶, so two Shift+Left select the two characters just
            // before it.
            Abi.Klahv(cÜmbris, Keys.Shift | Keys.Left);
            Abi.Klahv(cÜmbris, Keys.Shift | Keys.Left);
            Abi.Kirjuta(cÜmbris, "?");                           // replaces "re"
            Assert.Equal("T!e?¶Em\t¶", Abi.Tekst(cÜmbris));
            // The two Back presses erase ? and then e, leaving the cursor before the first ¶,
            // where Delete removes the paragraph end.
            Abi.Klahv(cÜmbris, Keys.Back);
            Abi.Klahv(cÜmbris, Keys.Back);
            Abi.Klahv(cÜmbris, Keys.Delete);                     // joins the paragraphs
            Assert.Equal("T!Em\t¶", Abi.Tekst(cÜmbris));
            Assert.Single(cÜmbris.m_arrPARAGRAAF);

            Abi.Klahv(cÜmbris, Keys.Control | Keys.End);
            Assert.Equal(5, cÜmbris.m_nKursor);
            // With one row, Shift+PageUp reaches index 0, Escape drops the selection, and PageDown
            // goes back to the last index, 5.
            Abi.Klahv(cÜmbris, Keys.Shift | Keys.PageUp);
            Assert.Equal(0, cÜmbris.m_nKursor);
            Abi.Klahv(cÜmbris, Keys.Escape);
            Abi.Klahv(cÜmbris, Keys.PageDown);
            Assert.Equal(5, cÜmbris.m_nKursor);
            Abi.Klahv(cÜmbris, Keys.Control | Keys.Home);
            // Down from index 0 on the only row goes to its end; Left and then Home bring the
            // cursor back to 0.
            Abi.Klahv(cÜmbris, Keys.Down);
            Assert.Equal(5, cÜmbris.m_nKursor);
            Abi.Klahv(cÜmbris, Keys.Left);
            Abi.Klahv(cÜmbris, Keys.Home);
            Assert.Equal(0, cÜmbris.m_nKursor);
        }

        [Fact]
        public void Hiir_paneb_kursori_valib_lohistades_ja_topeltklõps_valib_sõna()
        {
            TekstiboksÜmbris cÜmbris = Abi.Uus(m_cRaam).m_cÜmbris;
            Abi.Kirjuta(cÜmbris, "abc def");
            // Element 5 is the e of "def"; a point one pixel inside its left edge must put the
            // cursor before it, at index 5.
            ELEMENT e = cÜmbris.m_arrPARAGRAAF[0].m_arrELEMENT[5];   // 'e'
            Point pt = new Point(e.m_ptPositsioon.X + 1, 2);
            Abi.Hiir(cÜmbris.m_cVaade, "OnMouseDown", pt);
            Assert.Equal(5, cÜmbris.m_nKursor);
            // A move after the press, with no release in between, drags the cursor to index 0 at
            // the left edge.
            Abi.Hiir(cÜmbris.m_cVaade, "OnMouseMove", new Point(1, 2));
            Assert.Equal(0, cÜmbris.m_nKursor);
            Abi.Hiir(cÜmbris.m_cVaade, "OnMouseDown", pt);
            // A double click on e selects the whole word, and copying puts exactly "def" on the
            // system clipboard.
            Abi.Hiir(cÜmbris.m_cVaade, "OnMouseDoubleClick", pt, 2);
            cÜmbris.KopeeriLõikelauda();
            Assert.Equal("def", Clipboard.GetText());

            // Sixty newlines make the document taller than the view, so the vertical scroll bar
            // value must become positive.
            Abi.Kirjuta(cÜmbris, new string('\n', 60));
            Assert.True(cÜmbris.m_cVertKerimisriba.Value > 0);
            int nAll = cÜmbris.m_cVertKerimisriba.Value;
            // One wheel step moves five units, capped at Maximum; from a value of 40 the expected
            // value is 45 unless Maximum is lower.
            Abi.Hiir(cÜmbris, "OnMouseWheel", Point.Empty, 0);                          // delta 0 scrolls down
            Assert.Equal(System.Math.Min(nAll + 5, cÜmbris.m_cVertKerimisriba.Maximum), cÜmbris.m_cVertKerimisriba.Value);
            cÜmbris.m_cVertKerimisriba.Value = 3;
            // Control.OnMouseWheel is protected, so it is called by reflection; a delta of 120 is
            // one notch up, and from 3 the result would be -2, which must stop at 0.
            typeof(Control).GetMethod("OnMouseWheel", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .Invoke(cÜmbris, new object[] { new MouseEventArgs(MouseButtons.None, 0, 0, 0, 120) });
            Assert.Equal(0, cÜmbris.m_cVertKerimisriba.Value);                                    // clamped at the top
        }

        [Fact]
        public void Pikk_lõik_murdub_akna_laiuses()
        {
            TekstiboksÜmbris cÜmbris = Abi.Uus(m_cRaam).m_cÜmbris;
            // Eighty copies of a four-letter word joined by spaces are far wider than the view,
            // which forces several wrapped rows.
            Abi.Kirjuta(cÜmbris, string.Join(" ", System.Linq.Enumerable.Repeat("sõna", 80)));
            var arrRead = Abi.Väli<System.Collections.Generic.List<RIDA>>(cÜmbris, "m_arrRIDA");
            Assert.True(arrRead.Count > 2);
            // Every row must end with the paragraph end element or with a space, and that last
            // element must start inside the view width, so breaks fall only between words.
            foreach (RIDA r in arrRead)
            {
                ELEMENT cViimane = r.m_arrELEMENT[r.m_arrELEMENT.Count - 1];
                Assert.True(cViimane.GetType() == typeof(ELENTER) || ((ELMÄRK)cViimane).m_sMärk == ' ');
                Assert.True(cViimane.m_ptPositsioon.X <= cÜmbris.m_cVaade.ClientSize.Width);
            }
        }
    }
}
