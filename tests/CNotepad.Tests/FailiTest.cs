/*
 * Round-trips documents through the File menu and AvaFailist. One test saves a formatted document
 * that holds a pasted picture and reopens it in a new window. It then checks the text, paragraph
 * settings, character formatting and picture size. The other test feeds a foreign file to
 * AvaFailist and checks the message, the empty result, and that Save asks for a name instead of
 * overwriting. Test files live in the temp folder under a fixed prefix.
 */
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using CNotepad.tekst;
using Xunit;

namespace CNotepad.Tests
{
    public class FailiTest : RaamiTest
    {
        /// <summary>
        /// Builds a temp-folder path with a fixed prefix, so every run reuses the same file names.
        /// </summary>
        static string Fail(string strNimi)
        {
            return Path.Combine(Path.GetTempPath(), "cnotepad-" + strNimi);
        }

        [Fact]
        public void Salvesta_nimega_ja_ava_toovad_kõik_tagasi()
        {
            string strFail = Fail("kõik.not");
            // Deleting first means File.Exists below proves the save wrote the file, not that it
            // was left from an earlier run.
            File.Delete(strFail);
            TekstiboksÜmbris cÜmbris = Abi.Uus(m_cRaam).m_cÜmbris;
            Abi.Kirjuta(cÜmbris, "Üks\tkaks\nkolm");
            LÕIKELAUD cPilt = new LÕIKELAUD();
            cPilt.Lisa(new Bitmap(7, 5));
            // The picture goes on the clipboard as a LÕIKELAUD under the custom "NOTE" format, and
            // KleebiLõikelauast inserts it at the cursor, after "kolm".
            Clipboard.SetData("NOTE", cPilt);
            cÜmbris.KleebiLõikelauast();
            // The formatting is applied to the whole selection, so every element and both
            // paragraphs must come back with these values.
            cÜmbris.ValiKõik();
            cÜmbris.VormindaKirjatüüp("DejaVu Serif");
            cÜmbris.VormindaKiriPaks();
            cÜmbris.VormindaKirjavärv(0x0000FF);
            cÜmbris.VormindaEsiletõst(0x00FFFF);
            cÜmbris.SätiParagraaf(PARAGRAAF.HoriJoondus.PAREM);
            Abi.Vasta(() => Abi.Menüü(m_cRaam, "Fail", 6).PerformClick(), f => Abi.FailiDialoog(f, strFail));
            Assert.True(File.Exists(strFail));
            Assert.StartsWith("CNOTEPAD1000", File.ReadAllText(strFail));
            Assert.EndsWith(Path.GetFileName(strFail), cÜmbris.m_strTiitel);

            Abi.Vasta(() => Abi.Menüü(m_cRaam, "Fail", 1).PerformClick(), f => Abi.FailiDialoog(f, strFail));
            Dokument cDok = (Dokument)m_cRaam.ActiveMdiChild;
            TekstiboksÜmbris cAvatud = cDok.m_cÜmbris;
            Assert.NotSame(cÜmbris, cAvatud);
            Assert.Equal(cAvatud.m_strTiitel, cDok.Text);
            // The pasted picture appears as \x0001 in Abi.Tekst and is element 4 of the second
            // paragraph, right after the four letters of kolm.
            Assert.Equal("Üks\tkaks¶kolm\x0001¶", Abi.Tekst(cAvatud));
            Assert.Equal(2, cAvatud.m_arrPARAGRAAF.Count);
            foreach (PARAGRAAF p in cAvatud.m_arrPARAGRAAF)
            {
                Assert.Equal(PARAGRAAF.HoriJoondus.PAREM, p.m_Joondus);
                Assert.True(p.m_bMurraRida);
            }
            ELEMENT e = cAvatud.m_arrPARAGRAAF[0].m_arrELEMENT[0];
            Assert.Equal("DejaVu Serif", e.m_KIRI.m_strKirjatüüp);
            Assert.True(e.m_KIRI.m_bPaks);
            Assert.Equal(0x0000FF, e.m_KIRI.m_nKirjavärv);
            Assert.Equal(0x00FFFF, e.m_nEsiletõst);
            Assert.Equal(new Size(7, 5), ((ELPILT)cAvatud.m_arrPARAGRAAF[1].m_arrELEMENT[4]).m_bmKujutis.Size);
            // The progress bar must be hidden again once loading has ended.
            Assert.False(Abi.Väli<ToolStripProgressBar>(m_cRaam, "m_cProgress").Visible);
        }

        [Fact]
        public void Teise_vormingu_fail_annab_teate_ja_tühja_dokumendi()
        {
            string strFail = Fail("muu.txt");
            File.WriteAllText(strFail, "lihtsalt tekst, mitte CNotepadi oma");
            TekstiboksÜmbris cÜmbris = Abi.Uus(m_cRaam).m_cÜmbris;
            // The message text is captured, and the document must stay a single empty paragraph.
            string strTeade = Abi.Vasta(() => cÜmbris.AvaFailist(strFail));
            Assert.Equal("Failiformaat ei sobi!", strTeade);
            Assert.Equal("¶", Abi.Tekst(cÜmbris));
            // Save on a document whose open failed shows the Salvesta dialog, which is cancelled,
            // so the foreign file must keep its content.
            Assert.Equal("Salvesta", Abi.Vasta(() => Abi.Menüü(m_cRaam, "Fail", 5).PerformClick(), DialogResult.Cancel));
            Assert.Equal("lihtsalt tekst, mitte CNotepadi oma", File.ReadAllText(strFail));   // asks, not overwritten
        }
    }
}
