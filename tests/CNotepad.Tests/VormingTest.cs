/*
 * Checks that formatting commands change the characters, paragraphs and pictures of a document,
 * and that the toolbars follow the cursor and selection. Most tests type text with Kirjutatud,
 * which leaves all of it selected. They then click items on the formatting strip by index, or open
 * a dialog from a menu and fill it in inside the callback passed to Abi.Vasta. Invalid input is
 * tried first, its message box text is captured, and only then are valid values entered. Kiri
 * reads one element's font settings, and ValiRuut completes a colour choice in whichever picker a
 * button or dialog has just opened.
 */
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using CNotepad.objekt;
using CNotepad.tekst;
using Xunit;

namespace CNotepad.Tests
{
    public class VormingTest : RaamiTest
    {
        /// <summary>
        /// Leaves the whole typed text selected, so each formatting command in a test applies to
        /// every character.
        /// </summary>
        TekstiboksÜmbris Kirjutatud(string strTekst)
        {
            TekstiboksÜmbris cÜmbris = Abi.Uus(m_cRaam).m_cÜmbris;
            Abi.Kirjuta(cÜmbris, strTekst);
            cÜmbris.ValiKõik();
            return cÜmbris;
        }

        /// <summary>
        /// Returns the KIRI of element n in the first paragraph, where n counts characters and
        /// pictures from 0.
        /// </summary>
        static KIRI Kiri(TekstiboksÜmbris cÜmbris, int n)
        {
            return cÜmbris.m_arrPARAGRAAF[0].m_arrELEMENT[n].m_KIRI;
        }

        [Fact]
        public void Vormingriba_muudab_valitud_märkide_kirja()
        {
            TekstiboksÜmbris cÜmbris = Kirjutatud("ab");
            ToolStrip cRiba = Abi.Riba(m_cRaam, "m_cVormingRiba");
            // The width is taken before the font change to show that the element is measured again
            // afterwards.
            int nLaius = cÜmbris.m_arrPARAGRAAF[0].m_arrELEMENT[0].m_cSuurus.Width;
            // The strip's drop-down handlers are invoked directly with the chosen value.
            Abi.Käsitle(m_cRaam, "KirjatüüpLiit_ElementKlikkidaSündmus", "DejaVu Sans Mono");
            Abi.Käsitle(m_cRaam, "KirjasuurusLiit_ElementKlikkidaSündmus", "24");
            Assert.Equal("DejaVu Sans Mono", Kiri(cÜmbris, 1).m_strKirjatüüp);
            Assert.Equal(24, Kiri(cÜmbris, 0).m_nSuurus);
            Assert.True(cÜmbris.m_arrPARAGRAAF[0].m_arrELEMENT[0].m_cSuurus.Width > nLaius);
            // A size of 2000 is out of range and a non-number is rejected. Each shows a message
            // box and changes nothing, so the size stays 24.
            Assert.Equal("Kirjasuurus 1 - 1024!", Abi.Vasta(() => Abi.Käsitle(m_cRaam, "KirjasuurusLiit_ElementKlikkidaSündmus", "2000")));
            Assert.Equal("Täisarv reguleerib!", Abi.Vasta(() => Abi.Käsitle(m_cRaam, "KirjasuurusLiit_ElementKlikkidaSündmus", "suur")));
            Assert.Equal(24, Kiri(cÜmbris, 0).m_nSuurus);
            // Items 3 to 6 and item 8 turn on the five styles checked in the next assertion.
            for (int i = 3; i <= 6; i++) cRiba.Items[i].PerformClick();
            cRiba.Items[8].PerformClick();
            KIRI k = Kiri(cÜmbris, 0);
            Assert.True(k.m_bPaks && k.m_bKaldkiri && k.m_bAllakriipsutatud && k.m_bLäbikriipsutatud && k.m_bÜlaindeks);
            // Choosing subscript clears superscript, so the two are never set together.
            cRiba.Items[9].PerformClick();
            Assert.True(Kiri(cÜmbris, 0).m_bAlaindeks);
            Assert.False(Kiri(cÜmbris, 0).m_bÜlaindeks);
            // Clicking bold again with both characters selected turns it off, checked here on the
            // second character.
            cRiba.Items[3].PerformClick();
            Assert.False(Kiri(cÜmbris, 1).m_bPaks);
        }

        /// <summary>Clicks grid cell nRuut of the open picker, or its automatic button for -1.</summary>
        static void ValiRuut(int nRuut)
        {
            VärviMärkija cMärkija = Abi.Märkija();
            // For -1 a rectangle at (2, 2) is used; otherwise the cell's rectangle comes from the
            // private m_arrRuut array. The release is sent one pixel inside that rectangle's
            // top-left corner.
            Rectangle r = nRuut < 0 ? new Rectangle(2, 2, 1, 1) : Abi.Väli<Rectangle[]>(cMärkija, "m_arrRuut")[nRuut];
            Abi.Hiir(cMärkija, "OnMouseUp", new Point(r.X + 1, r.Y + 1));
            Abi.Pumpa();
        }

        [Fact]
        public void Värvinupud_avavad_märkija_ja_programm_jätkab_pärast_valikut()
        {
            TekstiboksÜmbris cÜmbris = Kirjutatud("ab");
            ToolStrip cRiba = Abi.Riba(m_cRaam, "m_cVormingRiba");
            // Item 17 opens the picker for the font colour, and item 16 opens the one for the
            // highlight.
            cRiba.Items[17].PerformClick();
            ValiRuut(5);
            // Colours are compared through ToArgb because Color equality also compares names, not
            // just the value.
            Assert.Equal(Color.FromArgb(255, 0, 0).ToArgb(), Kiri(cÜmbris, 0).TooKirjavärv().ToArgb());
            cRiba.Items[16].PerformClick();
            ValiRuut(9);
            // The highlight is stored as an int on the element itself rather than in its KIRI.
            Assert.Equal(0x00FF00, cÜmbris.m_arrPARAGRAAF[0].m_arrELEMENT[1].m_nEsiletõst);
            cRiba.Items[17].PerformClick();
            // The automatic button stores 0x0FFFFFFF as the font colour.
            ValiRuut(-1);
            Assert.Equal(0x0FFFFFFF, Kiri(cÜmbris, 1).m_nKirjavärv);
        }

        [Fact]
        public void Fondidialoog_kontrollib_ja_rakendab_kõik_väljad()
        {
            TekstiboksÜmbris cÜmbris = Kirjutatud("ab");
            string strTeade = null;
            // The callback runs while the modal font dialog is open, and it receives the dialog
            // form.
            Abi.Vasta(() => Abi.Menüü(m_cRaam, "Vorminda", 0).PerformClick(), f =>
            {
                // Liberation Sans is the font the dialog shows for the typed text.
                Assert.Equal("Liberation Sans", Abi.Väli<ComboBox>(f, "KirjatüüpLiitboks").Text);
                Abi.Väli<ComboBox>(f, "KirjatüüpLiitboks").Text = "P052";
                Abi.Väli<ComboBox>(f, "KirjastiilLiitboks").Text = "Paks kaldkiri";
                Abi.Väli<ComboBox>(f, "KirjasuurusLiitboks").Text = "0";
                Abi.Väli<CheckBox>(f, "LäbikriipsutusMärkeruut").Checked = true;
                Abi.Väli<CheckBox>(f, "AlaindeksMärkeruut").Checked = true;
                // Pressing the colour box opens the same picker, and cell 4 gives 0x000080.
                Abi.Hiir(Abi.Väli<VärvLiitboks>(f, "VärvBoks"), "OnMouseDown", Point.Empty);
                ValiRuut(4);
                // Size 0 makes OK show a message and leaves DialogResult at None, so the dialog
                // stays open for a corrected value.
                strTeade = Abi.Vasta(() => Abi.Väli<Button>(f, "OKNupp").PerformClick());
                Assert.Equal(DialogResult.None, f.DialogResult);
                Abi.Väli<ComboBox>(f, "KirjasuurusLiitboks").Text = "18";
                Abi.Väli<Button>(f, "OKNupp").PerformClick();
            });
            Assert.Equal("Kirjasuurus 1-1024-ni.", strTeade);
            KIRI k = Kiri(cÜmbris, 1);
            Assert.Equal("P052", k.m_strKirjatüüp);
            Assert.Equal(18, k.m_nSuurus);
            Assert.True(k.m_bPaks && k.m_bKaldkiri && k.m_bLäbikriipsutatud && k.m_bAlaindeks);
            Assert.Equal(0x000080, k.m_nKirjavärv);
        }

        [Fact]
        public void Joondusnupud_ja_lõigudialoog_muudavad_lõiku()
        {
            TekstiboksÜmbris cÜmbris = Kirjutatud("ab");
            ToolStrip cRiba = Abi.Riba(m_cRaam, "m_cVormingRiba");
            PARAGRAAF p = cÜmbris.m_arrPARAGRAAF[0];
            // Item 13 sets right alignment, checks its button and moves the text past the middle
            // of the view.
            cRiba.Items[13].PerformClick();
            Assert.Equal(PARAGRAAF.HoriJoondus.PAREM, p.m_Joondus);
            Assert.True(((ToolStripButton)cRiba.Items[13]).Checked);
            Assert.True(p.m_arrELEMENT[0].m_ptPositsioon.X > cÜmbris.m_cVaade.ClientSize.Width / 2);
            // Item 12 switches to KESK, which the paragraph dialog shows as index 1 of its list.
            cRiba.Items[12].PerformClick();
            Assert.Equal(PARAGRAAF.HoriJoondus.KESK, p.m_Joondus);
            Abi.Vasta(() => Abi.Menüü(m_cRaam, "Vorminda", 1).PerformClick(), f =>
            {
                Assert.Equal(1, Abi.Väli<ComboBox>(f, "JoondusLiitboks").SelectedIndex);
                // Index 3 maps to RÖÖP, and clearing the check box turns off line wrapping for the
                // paragraph.
                Abi.Väli<ComboBox>(f, "JoondusLiitboks").SelectedIndex = 3;
                Abi.Väli<CheckBox>(f, "ReamurdmineMärkeruut").Checked = false;
                Abi.Väli<Button>(f, "OKNupp").PerformClick();
            });
            Assert.Equal(PARAGRAAF.HoriJoondus.RÖÖP, p.m_Joondus);
            Assert.False(p.m_bMurraRida);
            // Item 11 puts the first element back at x = 0.
            cRiba.Items[11].PerformClick();
            Assert.Equal(0, p.m_arrELEMENT[0].m_ptPositsioon.X);
        }

        [Fact]
        public void Pilt_lisatakse_failist_ja_selle_suurust_muudetakse()
        {
            // A real 30×20 PNG and a text file with a .png name, both written to the temp folder.
            string strPilt = Path.Combine(Path.GetTempPath(), "cnotepad-pilt.png");
            new Bitmap(30, 20).Save(strPilt, System.Drawing.Imaging.ImageFormat.Png);
            string strMuu = Path.Combine(Path.GetTempPath(), "cnotepad-muu.png");
            File.WriteAllText(strMuu, "pole pilt");
            TekstiboksÜmbris cÜmbris = Abi.Uus(m_cRaam).m_cÜmbris;
            // The second responder answers the message box, whose text is the second returned
            // entry. The document stays empty.
            var arrTeated = Abi.Vasta(() => Abi.Menüü(m_cRaam, "Lisa", 0).PerformClick(), f => Abi.FailiDialoog(f, strMuu), Abi.Nupp(DialogResult.OK));
            Assert.Equal("Mittesobiv failitüüp.", arrTeated[1]);
            string strTeade = null;
            Assert.Equal("¶", Abi.Tekst(cÜmbris));
            // Inserting the real file adds one picture element at the image's own size.
            Abi.Vasta(() => Abi.Menüü(m_cRaam, "Lisa", 0).PerformClick(), f => Abi.FailiDialoog(f, strPilt));
            Assert.Equal("\x0001¶", Abi.Tekst(cÜmbris));
            Assert.Equal(new Size(30, 20), cÜmbris.m_arrPARAGRAAF[0].m_arrELEMENT[0].m_cSuurus);

            // Vorminda item 3 is enabled right after the picture is inserted and disabled once End
            // moves the cursor past it.
            Assert.True(Abi.Menüü(m_cRaam, "Vorminda", 3).Enabled);
            Abi.Vasta(() => Abi.Menüü(m_cRaam, "Vorminda", 3).PerformClick(), f =>
            {
                Assert.Equal("30", Abi.Väli<TextBox>(f, "LaiusBoks").Text);
                // Width 0 is rejected with a message; Täida then enters 60 and 10 and presses OK.
                Abi.Väli<TextBox>(f, "LaiusBoks").Text = "0";
                strTeade = Abi.Vasta(() => Abi.Väli<Button>(f, "OKNupp").PerformClick());
                Abi.Täida(f, "OKNupp", "LaiusBoks", "60", "KõrgusBoks", "10");
            });
            Assert.Equal("Laius 1 - 1024!", strTeade);
            // Width and height are applied separately, so the bitmap itself becomes 60×10 instead
            // of keeping the 30:20 shape.
            Assert.Equal(new Size(60, 10), ((ELPILT)cÜmbris.m_arrPARAGRAAF[0].m_arrELEMENT[0]).m_bmKujutis.Size);
            Abi.Klahv(cÜmbris, Keys.End);
            Assert.False(Abi.Menüü(m_cRaam, "Vorminda", 3).Enabled);
        }

        [Fact]
        public void Suum_mõõdab_teksti_ja_pildid_uuesti()
        {
            TekstiboksÜmbris cÜmbris = Abi.Uus(m_cRaam).m_cÜmbris;
            // Pasting a W and a 10×8 picture from a NOTE object gives one character and one
            // picture to measure.
            LÕIKELAUD cSisu = new LÕIKELAUD();
            cSisu.Lisa('W');
            cSisu.Lisa(new Bitmap(10, 8));
            Clipboard.SetData("NOTE", cSisu);
            cÜmbris.KleebiLõikelauast();
            ELEMENT cMärk = cÜmbris.m_arrPARAGRAAF[0].m_arrELEMENT[0];
            int nLaius = cMärk.m_cSuurus.Width;
            string strTeade = null;
            Abi.Vasta(() => Abi.Menüü(m_cRaam, "Vaade", 0).PerformClick(), f =>
            {
                // Zoom 5 is below the allowed range and is rejected before 200 is entered.
                Abi.Väli<TextBox>(f, "TekstiboksSuum").Text = "5";
                strTeade = Abi.Vasta(() => Abi.Väli<Button>(f, "OKNupp").PerformClick());
                Abi.Täida(f, "OKNupp", "TekstiboksSuum", "200");
            });
            Assert.Equal("Suum vahemikus 10 kuni 400.", strTeade);
            // At 200 the character is measured again at about twice its width, within 2 pixels,
            // and the picture becomes 20×16.
            Assert.InRange(cMärk.m_cSuurus.Width, 2 * nLaius - 2, 2 * nLaius + 2);
            Assert.Equal(new Size(20, 16), cÜmbris.m_arrPARAGRAAF[0].m_arrELEMENT[1].m_cSuurus);
            // At 10 the picture works out to 1 × 0.8, which ends up as 1 × 0.
            Abi.Vasta(() => Abi.Menüü(m_cRaam, "Vaade", 0).PerformClick(), f => Abi.Täida(f, "OKNupp", "TekstiboksSuum", "10"));
            Assert.Equal(new Size(1, 0), cÜmbris.m_arrPARAGRAAF[0].m_arrELEMENT[1].m_cSuurus);   // drawn as nothing
        }

        [Fact]
        public void Ribad_järgivad_valikut()
        {
            TekstiboksÜmbris cÜmbris = Kirjutatud("ab");
            ToolStrip cRiba = Abi.Riba(m_cRaam, "m_cVormingRiba");
            ToolStrip cStandard = Abi.Riba(m_cRaam, "m_cStandardRiba");
            // With text selected, standard item 8 is enabled, item 5 can undo the typing, and item
            // 6 has nothing to redo.
            Assert.True(cStandard.Items[8].Enabled);
            Assert.True(cStandard.Items[5].Enabled);
            Assert.False(cStandard.Items[6].Enabled);
            // Bold is applied to the selection; c is then typed at the end, and Home moves the
            // cursor back to the start.
            cRiba.Items[3].PerformClick();
            Abi.Klahv(cÜmbris, Keys.End);
            Abi.Kirjuta(cÜmbris, "c");
            Abi.Klahv(cÜmbris, Keys.Home);
            // The bold button follows the character at the cursor, item 8 turns off once nothing
            // is selected, and the size box shows 12.
            Assert.True(((ToolStripButton)cRiba.Items[3]).Checked);
            Assert.False(cStandard.Items[8].Enabled);
            Assert.Equal("12", cRiba.Items[1].Text);
            // After an undo, item 6 becomes available to redo it, while Vorminda item 3 stays
            // disabled with no picture at the cursor.
            cÜmbris.TagasiVõtma();
            Assert.True(cStandard.Items[6].Enabled);
            Assert.False(Abi.Menüü(m_cRaam, "Vorminda", 3).Enabled);
        }
    }
}
