/*
 * Tests the text model without a window: PARAGRAAF line breaking and its four alignments, row
 * heights with a picture, and KIRI string round trips, comparison and font creation. It also
 * covers KOOPIA snapshots restored into a changed document, and the LisaTeemaDlg check plus base64
 * image export. Lõik builds a paragraph of measured ELMÄRK elements closed by an ELENTER. Reasta
 * passes it to ReastaRead with a list that already holds one RIDA, and ReastaRead fills that list
 * and adds rows to it.
 */
using System.Collections.Generic;
using System.Drawing;
using CNotepad.dialoog;
using CNotepad.tekst;
using Xunit;

namespace CNotepad.Tests
{
    public class MudeliTest : RaamiTest
    {
        /// <summary>
        /// Every element is measured at zoom 100 before it is added, because the row layout works
        /// from m_cSuurus.
        /// </summary>
        static PARAGRAAF Lõik(string strTekst, PARAGRAAF.HoriJoondus joondus)
        {
            PARAGRAAF p = new PARAGRAAF();
            p.m_Joondus = joondus;
            foreach (char c in strTekst)
            {
                ELMÄRK m = new ELMÄRK();
                m.m_sMärk = c;
                m.ArvutaSuurus(100);
                p.m_arrELEMENT.Add(m);
            }
            ELENTER e = new ELENTER();
            e.ArvutaSuurus(100);
            p.m_arrELEMENT.Add(e);
            return p;
        }

        static List<RIDA> Reasta(PARAGRAAF p, int nLaius)
        {
            List<RIDA> arrRead = new List<RIDA>();
            // The starting row must already belong to the paragraph before ReastaRead receives the
            // list.
            RIDA r = new RIDA();
            r.m_PARAGRAAF = p;
            arrRead.Add(r);
            p.ReastaRead(arrRead, nLaius);
            return arrRead;
        }

        /// <summary>
        /// The right edge of a row is the X of its last element plus that element's width.
        /// </summary>
        static int Parem(RIDA r)
        {
            ELEMENT e = r.m_arrELEMENT[r.m_arrELEMENT.Count - 1];
            return e.m_ptPositsioon.X + e.m_cSuurus.Width;
        }

        [Fact]
        public void Lõik_murdub_sõnade_vahelt_ja_joondub()
        {
            PARAGRAAF p = Lõik("aa bb cc dd", PARAGRAAF.HoriJoondus.VASAK);
            // nSõna is the width of a twice plus the space at index 2; a width of 2·nSõna+2 is
            // expected to hold "aa bb " but not the following c.
            int nSõna = p.m_arrELEMENT[0].m_cSuurus.Width * 2 + p.m_arrELEMENT[2].m_cSuurus.Width;
            List<RIDA> arrRead = Reasta(p, nSõna * 2 + 2);
            Assert.Equal(2, arrRead.Count);
            Assert.Equal(6, arrRead[0].m_arrELEMENT.Count);                  // "aa bb "
            Assert.Same(arrRead[1], p.m_arrELEMENT[6].m_RIDA);
            // The first element of the second row points back to that row and starts at X 0.
            Assert.Equal(0, p.m_arrELEMENT[6].m_ptPositsioon.X);

            p.m_Joondus = PARAGRAAF.HoriJoondus.PAREM;
            arrRead = Reasta(p, 500);
            Assert.Single(arrRead);
            // Right alignment puts the end of the last element, the ELENTER, exactly at width 500.
            Assert.Equal(500, Parem(arrRead[0]));

            p.m_Joondus = PARAGRAAF.HoriJoondus.KESK;
            arrRead = Reasta(p, 500);
            // Centred text leaves equal gaps on both sides, within one pixel of rounding.
            Assert.InRange(500 - Parem(arrRead[0]) - p.m_arrELEMENT[0].m_ptPositsioon.X, -1, 1);

            p.m_Joondus = PARAGRAAF.HoriJoondus.RÖÖP;
            // With justification, the first row's spare width goes into its spaces, so the right
            // edge of element 4 plus the width of space 5 equals the full width; the last row
            // keeps natural spacing.
            arrRead = Reasta(p, nSõna * 2 + 5);
            Assert.Equal(nSõna * 2 + 5, arrRead[0].m_arrELEMENT[4].m_ptPositsioon.X + arrRead[0].m_arrELEMENT[4].m_cSuurus.Width + arrRead[0].m_arrELEMENT[5].m_cSuurus.Width);
            Assert.Equal(0, arrRead[1].m_arrELEMENT[0].m_ptPositsioon.X);
            Assert.True(Parem(arrRead[1]) < nSõna * 2 + 5);                 // the last row is not spread
            p.m_Joondus = PARAGRAAF.HoriJoondus.VASAK;
            Reasta(p, nSõna * 2 + 5);
            // Laying out left-aligned again must reset the widened space to its natural m_nLaius.
            Assert.Equal(((ELMÄRK)p.m_arrELEMENT[2]).m_nLaius, p.m_arrELEMENT[2].m_cSuurus.Width);

            // With m_bMurraRida off the paragraph stays on one row even at width 10; with it on
            // and width 0, each of the 11 letters of a word with no spaces gets its own row, and
            // the ELENTER stays with the last letter.
            p.m_bMurraRida = false;
            Assert.Single(Reasta(p, 10));
            p.m_bMurraRida = true;
            Assert.Equal(11, Reasta(Lõik("abcdefghijk", PARAGRAAF.HoriJoondus.VASAK), 0).Count);
        }

        [Fact]
        public void Rea_kõrgus_arvestab_pilti_aga_teksti_kõrgus_ainult_teksti()
        {
            PARAGRAAF p = Lõik("a", PARAGRAAF.HoriJoondus.VASAK);
            // A 10×100 picture before the letter makes the row 100 high, while m_nTekstiKõrgus and
            // m_nTõus come only from the letter at index 1.
            ELPILT cPilt = new ELPILT();
            cPilt.m_bmKujutis = new Bitmap(10, 100);
            cPilt.ArvutaSuurus(100);
            p.m_arrELEMENT.Insert(0, cPilt);
            RIDA r = Reasta(p, 500)[0];
            Assert.Equal(100, r.m_nKõrgus);
            Assert.Equal(p.m_arrELEMENT[1].m_cSuurus.Height, r.m_nTekstiKõrgus);
            Assert.Equal(p.m_arrELEMENT[1].m_nTõus, r.m_nTõus);
        }

        [Fact]
        public void Kiri_salvestub_sõneks_ja_tuleb_tagasi_võrdsena()
        {
            KIRI k = new KIRI();
            k.m_strKirjatüüp = "DejaVu Sans Mono";
            k.m_nSuurus = 31;
            k.m_bKaldkiri = true;
            k.m_bAlaindeks = true;
            k.m_nKirjavärv = 0x123456;
            // TooSõne wraps the fields between \x0008 and \x000E, and TooSõnest takes only the
            // part between them, so both marks are cut off first.
            string s = k.TooSõne();
            Assert.Equal('\x0008', s[0]);
            Assert.Equal('\x000E', s[s.Length - 1]);
            KIRI k2 = new KIRI();
            k2.TooSõnest(s.Substring(1, s.Length - 2));
            // A round trip must compare equal, and changing m_bPaks alone must make Võrdle report
            // a difference.
            Assert.True(k.Võrdle(k2));
            k2.m_bPaks = true;
            Assert.False(k.Võrdle(k2));
            Assert.Equal(SystemColors.WindowText, new KIRI().TooKirjavärv());
            Font f = k.TooKiri(200, true);
            // Zoom 200 turns size 31 into 62, and passing true applies the two-thirds subscript
            // scale, giving about 41.333; italic is the only style set.
            Assert.Equal(31 * 2 * 2 / 3f, f.Size, 3);
            Assert.Equal(FontStyle.Italic, f.Style);
            Assert.Equal(31 * 2f, k.TooKiri(200, false).Size, 3);
            using (Bitmap bm = new Bitmap(1, 1))
            using (Graphics g = Graphics.FromImage(bm))                     // a face libgdiplus can draw
                Assert.True(g.MeasureString("WWW", new KIRI().TooKiri(100, false)).Width > 2 * g.MeasureString("iii", new KIRI().TooKiri(100, false)).Width);
        }

        [Fact]
        public void Koopia_ei_jaga_dokumendiga_elemente_ega_kirju()
        {
            List<PARAGRAAF> arrDok = new List<PARAGRAAF> { Lõik("ab", PARAGRAAF.HoriJoondus.KESK) };
            // The KOOPIA is taken before the changes below; 1 and 2 are the cursor and shift
            // values that UuendaDokument must hand back.
            KOOPIA cKoopia = new KOOPIA(arrDok, "Vormindamine", 1, 2);
            arrDok[0].m_arrELEMENT[0].m_KIRI.m_bPaks = true;
            arrDok[0].m_arrELEMENT.RemoveAt(1);
            List<RIDA> arrRead = new List<RIDA>();
            int nKursor = 0, nShift = 0;
            // Restoring through a copy of the copy must bring back the removed b, the non-bold a
            // and the centring, build one row at width 200, and leave the letter measured.
            new KOOPIA(cKoopia).UuendaDokument(arrDok, arrRead, 200, ref nKursor, ref nShift);
            Assert.Equal(3, arrDok[0].m_arrELEMENT.Count);
            Assert.False(arrDok[0].m_arrELEMENT[0].m_KIRI.m_bPaks);
            Assert.Equal(PARAGRAAF.HoriJoondus.KESK, arrDok[0].m_Joondus);
            Assert.Single(arrRead);
            Assert.Equal(1, nKursor);
            Assert.Equal(2, nShift);
            ELMÄRK cMärk = (ELMÄRK)arrDok[0].m_arrELEMENT[0];
            Assert.Equal('a', cMärk.m_sMärk);
            Assert.True(cMärk.m_nLaius > 0 && cMärk.m_cSuurus.Height > 20);
        }

        [Fact]
        public void Teema_dialoog_nõuab_pealkirja_ja_kujutis_teisendub_base64ks()
        {
            LisaTeemaDlg cDlg = new LisaTeemaDlg();
            string strTeade = null;
            // Inside the dialog, OK is pressed first with empty fields to capture the message; the
            // fields are then filled and OK pressed again, so the dialog must end with OK and
            // expose the typed values.
            Abi.Vasta(() => cDlg.ShowDialog(), f =>
            {
                strTeade = Abi.Vasta(() => Abi.Väli<System.Windows.Forms.Button>(f, "OKNupp").PerformClick());
                Abi.Täida(f, "OKNupp", "AutorBoks", "Mari", "PealkiriBoks", "Kevad");
            });
            Assert.Equal("Pealkiri puudu!", strTeade);
            Assert.Equal(System.Windows.Forms.DialogResult.OK, cDlg.DialogResult);
            Assert.Equal("Mari", cDlg.Autor);
            Assert.Equal("Kevad", cDlg.Pealkiri);
            Assert.NotEqual("", cDlg.Teema);
            // KujutisBase64 encodes the image in the given format, and decoding the string must
            // give back a 3×2 bitmap.
            string s = m_cRaam.KujutisBase64(new Bitmap(3, 2), System.Drawing.Imaging.ImageFormat.Png);
            using (Bitmap bm = new Bitmap(new System.IO.MemoryStream(System.Convert.FromBase64String(s))))
                Assert.Equal(new Size(3, 2), bm.Size);
        }
    }
}
