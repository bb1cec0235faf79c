/*
 * Drives the editor's main frame through its menus, toolbar, keys and find and replace dialogs,
 * then checks the document text that results. Each test starts from the frame m_cRaam inherited
 * from RaamiTest. Abi creates documents, types, presses keys, clicks menu and toolbar items by
 * index, and answers message boxes while they are open. Abi.Tekst renders a document with ¶ for
 * each paragraph end and \x0001 for each picture, and every text assertion compares against that
 * form.
 */
using System.Drawing;
using System.Windows.Forms;
using CNotepad.tekst;
using Xunit;

namespace CNotepad.Tests
{
    public class RedigeerimiseTest : RaamiTest
    {
        [Fact]
        public void Muudetud_dokumendi_sulgemine_küsib_ja_loobu_jätab_lahti()
        {
            Dokument cDok = Abi.Uus(m_cRaam);
            // Typing one character is enough to leave the document unsaved, so the close below has
            // to ask first.
            Abi.Kirjuta(cDok.m_cÜmbris, "a");
            // Abi.Vasta runs the click, answers the message box with Cancel and returns the box's
            // text; Cancel keeps the document open.
            string strTeade = Abi.Vasta(() => Abi.Menüü(m_cRaam, "Fail", 3).PerformClick(), DialogResult.Cancel);
            Assert.Equal("Dokument on salvestamata! Kas salvestame?", strTeade);
            Assert.Single(m_cRaam.MdiChildren);
            // Closing the whole frame also asks about the unsaved child, and Cancel keeps the
            // frame visible.
            Abi.Vasta(() => m_cRaam.Close(), DialogResult.Cancel);
            Assert.True(m_cRaam.Visible);
            // Answers are used in order: Yes to the save prompt, then Cancel on the dialog that
            // follows it.
            Abi.Vasta(() => Abi.Menüü(m_cRaam, "Fail", 3).PerformClick(), Abi.Nupp(DialogResult.Yes), Abi.Nupp(DialogResult.Cancel));
            Assert.Single(m_cRaam.MdiChildren);                      // Yes, then no file name: stays open
            // No discards the changes, so the document closes without being saved.
            Abi.Vasta(() => Abi.Menüü(m_cRaam, "Fail", 3).PerformClick(), DialogResult.No);
            // Pending window messages are processed before the MDI children are counted.
            Application.DoEvents();
            Assert.Empty(m_cRaam.MdiChildren);
            // With no document open, Fail item 5 is disabled and the formatting strip's first item
            // shows empty text.
            Assert.False(Abi.Menüü(m_cRaam, "Fail", 5).Enabled);
            Assert.Equal("", Abi.Riba(m_cRaam, "m_cVormingRiba").Items[0].Text);
            // A new, unedited document needs no answer, so Fail item 13 hides the frame with no
            // Vasta wrapped around it.
            Abi.Uus(m_cRaam);
            Abi.Menüü(m_cRaam, "Fail", 13).PerformClick();
            Assert.False(m_cRaam.Visible);
        }

        [Fact]
        public void Kirjutamise_jada_on_üks_tagasivõtmise_samm()
        {
            TekstiboksÜmbris cÜmbris = Abi.Uus(m_cRaam).m_cÜmbris;
            // The four typed characters form one run, so a single undo removes all of them and
            // leaves only the paragraph mark.
            Abi.Kirjuta(cÜmbris, "tere");
            ToolStrip cRiba = Abi.Riba(m_cRaam, "m_cStandardRiba");
            // Standard strip item 5 becomes enabled after the edit, and clicking it performs that
            // undo.
            Assert.True(cRiba.Items[5].Enabled);
            cRiba.Items[5].PerformClick();
            Assert.Equal("¶", Abi.Tekst(cÜmbris));
            // Redigeeri item 1 redoes the run, restoring all four characters at once.
            Abi.Menüü(m_cRaam, "Redigeeri", 1).PerformClick();
            Assert.Equal("tere¶", Abi.Tekst(cÜmbris));
            cÜmbris.ValiKõik();
            cÜmbris.VormindaKiriPaks();
            // Typing x over the selected text replaces it. The undo that follows brings back tere
            // still in bold, so the replacement and the bold change are separate undo steps.
            Abi.Kirjuta(cÜmbris, "x");
            cÜmbris.TagasiVõtma();
            Assert.Equal("tere¶", Abi.Tekst(cÜmbris));
            Assert.True(cÜmbris.m_arrPARAGRAAF[0].m_arrELEMENT[0].m_KIRI.m_bPaks);
            // The second undo removes the bold, checked here on the first character.
            cÜmbris.TagasiVõtma();
            Assert.False(cÜmbris.m_arrPARAGRAAF[0].m_arrELEMENT[0].m_KIRI.m_bPaks);
            cÜmbris.UuestiTegema();
            Assert.True(cÜmbris.m_arrPARAGRAAF[0].m_arrELEMENT[0].m_KIRI.m_bPaks);
            Abi.Kirjuta(cÜmbris, "y");                               // a new edit ends the undone branch
            // There is nothing left to redo, so the text stays y¶ and the earlier x is not
            // restored.
            cÜmbris.UuestiTegema();
            Assert.Equal("y¶", Abi.Tekst(cÜmbris));
        }

        [Fact]
        public void Kiirklahv_jõuab_tekstikastist_menüü_käsuni()
        {
            TekstiboksÜmbris cÜmbris = Abi.Uus(m_cRaam).m_cÜmbris;
            Abi.Kirjuta(cÜmbris, "tere");
            // 0x0100 is the Windows WM_KEYDOWN message, with Ctrl+T passed in wParam.
            Message m = Message.Create(cÜmbris.Handle, 0x0100, (System.IntPtr)(Keys.Control | Keys.T), System.IntPtr.Zero);
            // Pre-processing the key as the message loop would lets the shortcut reach the frame's
            // command. The result matches the one-step undo in the previous test.
            cÜmbris.PreProcessControlMessage(ref m);
            Assert.Equal("¶", Abi.Tekst(cÜmbris));
        }

        [Fact]
        public void Lõika_kopeeri_ja_kleebi_tekst_pilt_ja_segu()
        {
            TekstiboksÜmbris cÜmbris = Abi.Uus(m_cRaam).m_cÜmbris;
            // The \n splits the input into two paragraphs, ab and cd.
            Abi.Kirjuta(cÜmbris, "ab\ncd");
            cÜmbris.ValiKõik();
            // Redigeeri item 4 copies the selection as plain text, with \n between paragraphs and
            // no trailing paragraph mark.
            Abi.Menüü(m_cRaam, "Redigeeri", 4).PerformClick();
            Assert.Equal("ab\ncd", Clipboard.GetText());
            Abi.Klahv(cÜmbris, Keys.Control | Keys.End);
            // Pasting at the end of cd joins the first copied line to it (cd + ab), then starts a
            // new paragraph cd, giving ab¶cdab¶cd¶.
            Abi.Riba(m_cRaam, "m_cStandardRiba").Items[10].PerformClick();
            Assert.Equal("ab¶cdab¶cd¶", Abi.Tekst(cÜmbris));

            // A mixed clipboard object holding a character, a 4×3 picture and a newline, placed
            // under the NOTE format.
            LÕIKELAUD cSegu = new LÕIKELAUD();
            cSegu.Lisa('x');
            cSegu.Lisa(new Bitmap(4, 3));
            cSegu.Lisa('\n');
            Clipboard.SetData("NOTE", cSegu);
            Abi.Klahv(cÜmbris, Keys.Control | Keys.Home);
            // Pasting at the start inserts x and the picture, and the newline element becomes a
            // paragraph break before the old ab.
            Abi.Menüü(m_cRaam, "Redigeeri", 5).PerformClick();
            Assert.Equal("x\x0001¶ab¶cdab¶cd¶", Abi.Tekst(cÜmbris));

            // the picture alone goes out as an image and pastes back, with text it goes out as "NOTE"
            Abi.Klahv(cÜmbris, Keys.Control | Keys.Home);
            // Right steps over x, and Shift+Right then selects only the picture.
            Abi.Klahv(cÜmbris, Keys.Right);
            Abi.Klahv(cÜmbris, Keys.Shift | Keys.Right);
            cÜmbris.KopeeriLõikelauda();
            // A selection holding nothing but a picture goes to the clipboard as an image.
            Assert.True(Clipboard.ContainsImage());
            Abi.Klahv(cÜmbris, Keys.End);
            Abi.Menüü(m_cRaam, "Redigeeri", 5).PerformClick();
            // The image pastes back at the end of the first paragraph as a second picture element
            // that keeps its 4×3 size.
            Assert.Equal("x\x0001\x0001¶ab¶cdab¶cd¶", Abi.Tekst(cÜmbris));
            Assert.Equal(new Size(4, 3), cÜmbris.m_arrPARAGRAAF[0].m_arrELEMENT[2].m_cSuurus);
            Abi.Klahv(cÜmbris, Keys.Control | Keys.Home);
            // Four Shift+Right presses select x, both pictures and the paragraph break, so the cut
            // removes the whole first paragraph.
            for (int i = 0; i < 4; i++) Abi.Klahv(cÜmbris, Keys.Shift | Keys.Right);
            Abi.Menüü(m_cRaam, "Redigeeri", 3).PerformClick();
            Assert.Equal("ab¶cdab¶cd¶", Abi.Tekst(cÜmbris));
            // The cut's mixed content comes back as NOTE with four items, and the paragraph break
            // is stored as '\n'.
            LÕIKELAUD cTagasi = (LÕIKELAUD)Clipboard.GetData("NOTE");
            Assert.Equal(4, cTagasi.Üldarv);
            Assert.Equal('x', cTagasi.TooObjekt(0));
            Assert.IsType<Bitmap>(cTagasi.TooObjekt(2));
            Assert.Equal('\n', cTagasi.TooObjekt(3));
        }

        [Fact]
        public void Vali_kõik_ja_kustuta_jätavad_tühja_dokumendi()
        {
            TekstiboksÜmbris cÜmbris = Abi.Uus(m_cRaam).m_cÜmbris;
            Abi.Kirjuta(cÜmbris, "üks\nkaks");
            // Redigeeri item 8 selects all, after which item 3 is enabled.
            Abi.Menüü(m_cRaam, "Redigeeri", 8).PerformClick();
            Assert.True(Abi.Menüü(m_cRaam, "Redigeeri", 3).Enabled);
            // Item 6 deletes the selection, and an empty document still keeps its single paragraph
            // mark.
            Abi.Menüü(m_cRaam, "Redigeeri", 6).PerformClick();
            Assert.Equal("¶", Abi.Tekst(cÜmbris));
            // Deleting again on an empty document leaves it unchanged.
            Abi.Menüü(m_cRaam, "Redigeeri", 6).PerformClick();
            Assert.Equal("¶", Abi.Tekst(cÜmbris));
        }

        [Fact]
        public void Otsi_leiab_järgmise_tõstutundlikult_tervet_sõna_ja_ringiga()
        {
            TekstiboksÜmbris cÜmbris = Abi.Uus(m_cRaam).m_cÜmbris;
            // Positions count the paragraph break as one character: Kass is 0–3, kassid 5–10, the
            // break 11 and kass 12–15.
            Abi.Kirjuta(cÜmbris, "Kass kassid\nkass");
            Abi.Klahv(cÜmbris, Keys.Control | Keys.Home);
            // Redigeeri item 10 shows the find dialog, which the wrapper holds in its m_cOtsiDlg
            // field.
            Abi.Menüü(m_cRaam, "Redigeeri", 10).PerformClick();
            Form cOtsi = Abi.Väli<Form>(cÜmbris, "m_cOtsiDlg");
            Assert.True(cOtsi.Visible);
            Abi.Väli<TextBox>(cOtsi, "TekstiboksOtsitav").Text = "kass";
            // Matching ignores case by default, and the cursor lands at the end of the match.
            Abi.Väli<Button>(cOtsi, "NuppOtsiJärgmist").PerformClick();
            Assert.Equal(4, cÜmbris.m_nKursor);                      // "Kass" at the cursor
            Abi.Väli<CheckBox>(cOtsi, "MärkeRuutTerveSõna").Checked = true;
            // With whole words only, kassid at 5 is skipped, so the cursor moves to 16, the end of
            // kass at 12.
            Abi.Väli<Button>(cOtsi, "NuppOtsiJärgmist").PerformClick();
            Assert.Equal(16, cÜmbris.m_nKursor);                     // the word that starts the paragraph
            Abi.Väli<CheckBox>(cOtsi, "MärkeRuutSamadTähed").Checked = true;
            // A null from Vasta means no message box appeared, so the case-sensitive search found
            // a match after wrapping. The start of that match is in m_nShiftKursor.
            Assert.Null(Abi.Vasta(() => Abi.Väli<Button>(cOtsi, "NuppOtsiJärgmist").PerformClick()));
            Assert.Equal(12, Abi.Väli<int>(cÜmbris, "m_nShiftKursor")); // wrapped past "kassid" to the last word
            Abi.Väli<TextBox>(cOtsi, "TekstiboksOtsitav").Text = "Kass";
            Abi.Väli<Button>(cOtsi, "NuppOtsiJärgmist").PerformClick();
            Assert.Equal(4, cÜmbris.m_nKursor);                      // wrapped to the start
            Abi.Väli<TextBox>(cOtsi, "TekstiboksOtsitav").Text = "koer";
            // When nothing matches anywhere, a message box appears and its text is returned.
            string strTeade = Abi.Vasta(() => Abi.Väli<Button>(cOtsi, "NuppOtsiJärgmist").PerformClick());
            Assert.Equal("Midagi ei leidnud.", strTeade);
            cOtsi.Close();
            Assert.False(cOtsi.Visible || cOtsi.IsDisposed);        // a user's close hides it
            FormClosingEventArgs eVälju = new FormClosingEventArgs(CloseReason.ApplicationExitCall, false);
            // The closing handler is called directly with an application-exit reason, and it must
            // leave Cancel unset.
            Abi.Käsitle(cOtsi, "OtsiDlg_FormClosing", cOtsi, eVälju);
            Assert.False(eVälju.Cancel);                             // the program's exit is not held up
        }

        [Fact]
        public void Asenda_asendab_leitu_ja_asenda_kõik_loeb_kokku()
        {
            TekstiboksÜmbris cÜmbris = Abi.Uus(m_cRaam).m_cÜmbris;
            Abi.Kirjuta(cÜmbris, "kala ja kala ja kala");
            Abi.Klahv(cÜmbris, Keys.Control | Keys.Home);
            // Redigeeri item 11 shows the replace dialog, which the wrapper holds in m_cAsendaDlg.
            Abi.Menüü(m_cRaam, "Redigeeri", 11).PerformClick();
            Form cAsenda = Abi.Väli<Form>(cÜmbris, "m_cAsendaDlg");
            Abi.Väli<TextBox>(cAsenda, "TekstiboksOtsitav").Text = "kala";
            Abi.Väli<TextBox>(cAsenda, "TekstiboksAsendaMilleks").Text = "hai";
            Abi.Väli<Button>(cAsenda, "NuppOtsiJärgmist").PerformClick();
            // Find next selects the first kala, and replace swaps only that selection.
            Abi.Väli<Button>(cAsenda, "NuppAsenda").PerformClick();
            Assert.Equal("hai ja kala ja kala¶", Abi.Tekst(cÜmbris));
            // Replace all changes the two remaining matches and reports the count in a message
            // box.
            string strTeade = Abi.Vasta(() => Abi.Väli<Button>(cAsenda, "NuppAsendaKõik").PerformClick());
            Assert.Equal("Kokku asendatud: 2 märki.", strTeade);
            Assert.Equal("hai ja hai ja hai¶", Abi.Tekst(cÜmbris));
            // One undo restores both matches, so a replace-all is a single undo step.
            cÜmbris.TagasiVõtma();
            Assert.Equal("hai ja kala ja kala¶", Abi.Tekst(cÜmbris));
            cAsenda.Close();
            Assert.False(cAsenda.Visible || cAsenda.IsDisposed);
            FormClosingEventArgs eVälju = new FormClosingEventArgs(CloseReason.WindowsShutDown, false);
            // A shutdown close reason is likewise let through without cancelling.
            Abi.Käsitle(cAsenda, "AsendaDlg_FormClosing", cAsenda, eVälju);
            Assert.False(eVälju.Cancel);
        }
    }
}
