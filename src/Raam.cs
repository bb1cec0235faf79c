/*
 * Main MDI window of the editor. The constructor loads fonts embedded in the assembly into a
 * shared private font collection and sets up one PrintDocument with its page handlers. The Load
 * handler then builds the menu, two toolbars and the status bar, and finally disables the items
 * that need a document. Menu and toolbar commands are forwarded to the m_cÜmbris of whichever
 * Dokument child window is active. Enabling and checking of items is done by fixed item indices,
 * so those indices must match the order in which the Asusta methods add items. Printing and
 * preview first lay the active document out in m_PRINT; the PrintPage handler then draws that
 * layout page by page, tracking the page in m_nPrintLeht.
 */
using System;
using System.IO;
using System.Drawing;
using System.Drawing.Text;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.ComponentModel;
using System.Reflection;
using CNotepad.dialoog;
using CNotepad.objekt;
using CNotepad.tekst;

namespace CNotepad
{
    /// <summary>
    /// Top-level form that owns every Dokument child window. It also owns the printing state shared
    /// by Prindi, PrindiEelvaade and the two PrintDocument handlers.
    /// </summary>
    public class Raam : Form
    {
        /// <summary>
        /// Runs before Raam_Load, so the font collection is already filled when AsustaVormingRiba
        /// lists its families.
        /// </summary>
        public Raam()
        {
            // Sets IsMdiContainer and hooks Load and MdiChildActivate. Without IsMdiContainer,
            // Dokument windows could not take this form as MdiParent.
            InitializeComponent();

            // Lisame paketiga kaasas olevad fondid
            AddFontFromResource(g_FontKogumik, "CNotepad.fonts.Arial Black.ttf");
            // g_FontKogumik is static, so each constructed Raam adds these fourteen resources to
            // the same collection again. A resource name that is not in the assembly makes
            // GetFontResourceBytes throw, and the window is then never built.
            AddFontFromResource(g_FontKogumik, "CNotepad.fonts.Arial.ttf");
            AddFontFromResource(g_FontKogumik, "CNotepad.fonts.Comic Sans MS.ttf");
            AddFontFromResource(g_FontKogumik, "CNotepad.fonts.Courier New.ttf");
            AddFontFromResource(g_FontKogumik, "CNotepad.fonts.Georgia.ttf");
            AddFontFromResource(g_FontKogumik, "CNotepad.fonts.Impact.ttf");
            AddFontFromResource(g_FontKogumik, "CNotepad.fonts.Lucida Console.ttf");
            AddFontFromResource(g_FontKogumik, "CNotepad.fonts.Lucida Sans Unicode.ttf");
            AddFontFromResource(g_FontKogumik, "CNotepad.fonts.Palatino Linotype.ttf");
            AddFontFromResource(g_FontKogumik, "CNotepad.fonts.Symbol.ttf");
            AddFontFromResource(g_FontKogumik, "CNotepad.fonts.Tahoma.ttf");
            AddFontFromResource(g_FontKogumik, "CNotepad.fonts.Times New Roman.ttf");
            AddFontFromResource(g_FontKogumik, "CNotepad.fonts.Trebuchet MS.ttf");
            AddFontFromResource(g_FontKogumik, "CNotepad.fonts.Verdana.ttf");

            // Prindidokument prindiks vormindatud teksti
            m_PD = new PrintDocument();
            // One PRINT object is reused for every print and preview. Each run refills it with a
            // fresh layout before m_PD is asked to render.
            m_PRINT = new PRINT();
            // The page counter is 1-based; M_PD_PrintPage passes m_nPrintLeht - 1 as a 0-based
            // page index to Joonista.
            m_nPrintLeht = 1;
            m_bLehekülgSeatud = false;

            // The handlers are attached once here and serve both real printing and the preview
            // dialog, because both render through m_PD.
            m_PD.PrintPage += new PrintPageEventHandler(this.M_PD_PrintPage);
            m_PD.BeginPrint += new PrintEventHandler(this.M_PD_BeginPrint);
        }

        /// <summary>
        /// Public and static so any code can use the embedded fonts. The font combo box on the
        /// format strip lists exactly the families this collection holds.
        /// </summary>
        public static PrivateFontCollection g_FontKogumik = new PrivateFontCollection();

        /// <summary>
        /// Its DefaultPageSettings and PrinterSettings are edited in place by the page setup dialog
        /// and read by every page-size calculation in Prindi and PrindiEelvaade.
        /// </summary>
        private PrintDocument m_PD;
        private PRINT m_PRINT;
        /// <summary>
        /// Number of the page the next PrintPage call will draw, starting at 1. BeginPrint resets
        /// it, so every job or preview starts over.
        /// </summary>
        private int m_nPrintLeht;
        /// <summary>
        /// Becomes true once a SomePages job has jumped the counter to FromPage, so later pages of
        /// the same job only step forward from there.
        /// </summary>
        private bool m_bLehekülgSeatud;

        /// <summary>
        /// Created in Raam_Load, so they are null until the form has loaded. DokumentAktiivne,
        /// DokumentMitteAktiivne and SätiRibad must not run before that.
        /// </summary>
        private MenuStrip m_cMenüüRiba;
        private ToolStrip m_cStandardRiba;
        private ToolStrip m_cVormingRiba;
        
        /// <summary>
        /// Public so code outside this form can write to the status bar; the progress bar starts
        /// hidden in AsustaOlekuriba.
        /// </summary>
        public StatusStrip m_cOlekuriba;
        public ToolStripProgressBar m_cProgress;
        public ToolStripLabel m_cInfoPealdis;
        /// <summary>
        /// Filled with the caret row and column by SätiRibad and emptied by DokumentMitteAktiivne.
        /// </summary>
        private ToolStripLabel m_cRidaPealdis;
        private ToolStripLabel m_cVeergPealdis;

        /// <summary>
        /// Dispose only disposes this container when it is not null.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Lisab programmi ressurssidesse pandud fondi fondikogumikku.
        /// </summary>
        private static void AddFontFromResource(PrivateFontCollection privateFontCollection, string fontResourceName)
        {
            // The name must be the full manifest name, namespace prefix included, e.g.
            // "CNotepad.fonts.Arial.ttf". The bytes are read from the assembly that defines
            // Programm.
            byte[] data = GetFontResourceBytes(typeof(Programm).Assembly, fontResourceName);
            // AddMemoryFont needs a pointer to unmanaged memory, so the managed bytes are copied
            // into a CoTaskMem block of the same length. The collection reads the font from that
            // block as long as it lives, and it lives as long as the program, so it is not freed.
            IntPtr p = Marshal.AllocCoTaskMem(data.Length);
            Marshal.Copy(data, 0, p, data.Length);
            privateFontCollection.AddMemoryFont(p, data.Length);
        }

        /// <summary>
        /// Loeb programmi ressurssidesse pandud fondi baidid.
        /// </summary>
        private static byte[] GetFontResourceBytes(Assembly assembly, string fontResourceName)
        {
            // GetManifestResourceStream returns null for an unknown name; that case is turned into
            // an exception that names the font.
            Stream stream = assembly.GetManifestResourceStream(fontResourceName);
            if (stream == null) throw new Exception(string.Format("Unable to find font '{0}' in embedded resources.", fontResourceName));

            // The buffer is sized by the stream's own Length, and a single Read call fills it from
            // offset 0.
            byte[] data = new byte[stream.Length];
            stream.Read(data, 0, (int)stream.Length);
            stream.Close();
            return data;
        }

        /// <summary>
        /// Lähtestab prinditava lehekülje enne printimise algust.
        /// </summary>
        private void M_PD_BeginPrint(object sender, PrintEventArgs e)
        {
            // Runs at the start of every print job and every preview render. Without it, a second
            // print would start on the page where the first one stopped, and a SomePages job would
            // not re-read FromPage.
            m_nPrintLeht = 1;
            m_bLehekülgSeatud = false;
        }

        /// <summary>
        /// Prindib alustades konkreetsest leheküljest igale lehele käsu "Joonista()".
        /// </summary>
        private void M_PD_PrintPage(object sender, PrintPageEventArgs e)
        {
            // Called once per page; setting HasMorePages to true makes the PrintDocument call this
            // method again for the next page.
            Graphics g = e.Graphics;
            // SomePages comes from the user choosing a page range in the print dialog, which
            // Prindi allows with AllowSomePages. Any other range prints every laid-out page.
            if (e.PageSettings.PrinterSettings.PrintRange == PrintRange.SomePages)
            {
                // Only the first page of the job moves the counter to FromPage. For example, with
                // FromPage 3 and ToPage 5 the counter becomes 3 and page index 2 is drawn first.
                if (!m_bLehekülgSeatud)
                {
                    m_nPrintLeht = e.PageSettings.PrinterSettings.FromPage;
                    m_bLehekülgSeatud = true;
                }
                // Margins are in hundredths of an inch, so they are scaled by the same m_fSuum
                // factor used for the layout. For example, a left margin of 100 with m_fSuum 6.25
                // puts the origin at x = 625.
                m_PRINT.Joonista(g, new Point((int)(e.PageSettings.Margins.Left * m_PRINT.m_fSuum), (int)(e.PageSettings.Margins.Top * m_PRINT.m_fSuum)), m_PRINT.m_nSuum, m_nPrintLeht - 1);
                // ToPage is inclusive. With range 3 to 5 the counter goes 3, 4, 5: pages with
                // index 2, 3 and 4 are drawn, and at 5 the test fails, so HasMorePages becomes
                // false and the job ends after three pages.
                if (m_nPrintLeht < e.PageSettings.PrinterSettings.ToPage)
                {
                    m_nPrintLeht += 1;
                    e.HasMorePages = true;
                }
                else
                {
                    e.HasMorePages = false;
                }
            }
            else
            {
                // For a full print the counter starts at 1, as set by BeginPrint, so the first
                // call draws page index 0.
                m_PRINT.Joonista(g, new Point((int)(e.PageSettings.Margins.Left * m_PRINT.m_fSuum), (int)(e.PageSettings.Margins.Top * m_PRINT.m_fSuum)), m_PRINT.m_nSuum, m_nPrintLeht - 1);
                // The limit is the number of page areas ArvutaAlad produced. With 4 areas, calls
                // draw indices 0 to 3, and the fourth call stops the job.
                if (m_nPrintLeht < m_PRINT.m_arrLEHEALA.Count)
                {
                    m_nPrintLeht += 1;
                    e.HasMorePages = true;
                }
                else
                {
                    e.HasMorePages = false;
                }
            }
        }

        /// <summary>
        /// Tekitab menüüriba, tööriistaribad ja olekuriba ning paigutab need akna servadesse.
        /// </summary>
        private void Raam_Load(object sender, EventArgs e)
        {
            // One panel per window edge; the menu and both toolbars go only into the top one.
            ToolStripPanel vasakReapealisriba = new ToolStripPanel();
            ToolStripPanel ülemineReapealisriba = new ToolStripPanel();
            ToolStripPanel paremReapealisriba = new ToolStripPanel();
            ToolStripPanel alumineReapealisriba = new ToolStripPanel();

            // All four strips are created before anything is added to them, because the later
            // Asusta methods and DokumentMitteAktiivne reach them through the fields.
            m_cMenüüRiba = new MenuStrip();
            m_cStandardRiba = new ToolStrip();
            m_cVormingRiba = new ToolStrip();
            m_cOlekuriba = new StatusStrip();

            vasakReapealisriba.Dock = DockStyle.Left;
            ülemineReapealisriba.Dock = DockStyle.Top;
            // The panel takes the height of its rows from its own layout (Mono sizes an AutoSize
            // panel by its preferred size instead).
            ülemineReapealisriba.AutoSize = false;
            paremReapealisriba.Dock = DockStyle.Right;
            alumineReapealisriba.Dock = DockStyle.Bottom;
            // The status bar docks to the bottom on its own, outside the bottom ToolStripPanel.
            m_cOlekuriba.Dock = DockStyle.Bottom;

            // Makes the menu the form's main menu; in an MDI form, menus of child windows merge
            // into this strip.
            MainMenuStrip = m_cMenüüRiba;
            Controls.Add(vasakReapealisriba);
            Controls.Add(paremReapealisriba);
            Controls.Add(alumineReapealisriba);
            Controls.Add(m_cOlekuriba);
            // Row numbers put the menu, the standard strip and the format strip on three separate
            // rows, in that order from the top.
            ülemineReapealisriba.Join(m_cMenüüRiba, 1);
            ülemineReapealisriba.Join(m_cStandardRiba, 2);
            ülemineReapealisriba.Join(m_cVormingRiba, 3);

            // Order matters: the status labels are created in AsustaOlekuriba, and
            // DokumentMitteAktiivne below writes to them. The menu items must also exist before
            // they are looked up by name and index.
            AsustaMenüüRiba();
            AsustaVormingRiba();
            AsustaOlekuriba();
            AsustaStandardRiba();
            // The top panel joins the window only once its strips are filled: a panel that is
            // already shown lays out each row once, as its strips join (Mono).
            Controls.Add(ülemineReapealisriba);

            // No document window exists yet, so the window opens with only the commands that need
            // no document enabled.
            DokumentMitteAktiivne();
        }

        /// <summary>
        /// Lülitab sisse dokumendiga seotud menüüpunktid ja nupud.
        /// </summary>
        private void DokumentAktiivne()
        {
            ((ToolStripMenuItem)m_cMenüüRiba.Items["Fail"]).DropDownItems[0].Enabled = true;
            ((ToolStripMenuItem)m_cMenüüRiba.Items["Fail"]).DropDownItems[1].Enabled = true;
            ((ToolStripMenuItem)m_cMenüüRiba.Items["Fail"]).DropDownItems[3].Enabled = true;
            ((ToolStripMenuItem)m_cMenüüRiba.Items["Fail"]).DropDownItems[5].Enabled = true;
            ((ToolStripMenuItem)m_cMenüüRiba.Items["Fail"]).DropDownItems[6].Enabled = true;
            ((ToolStripMenuItem)m_cMenüüRiba.Items["Fail"]).DropDownItems[8].Enabled = true;
            ((ToolStripMenuItem)m_cMenüüRiba.Items["Fail"]).DropDownItems[10].Enabled = true;
            ((ToolStripMenuItem)m_cMenüüRiba.Items["Fail"]).DropDownItems[11].Enabled = true;
            ((ToolStripMenuItem)m_cMenüüRiba.Items["Fail"]).DropDownItems[13].Enabled = true;
            ((ToolStripMenuItem)m_cMenüüRiba.Items["Redigeeri"]).DropDownItems[0].Enabled = true;
            ((ToolStripMenuItem)m_cMenüüRiba.Items["Redigeeri"]).DropDownItems[1].Enabled = true;
            ((ToolStripMenuItem)m_cMenüüRiba.Items["Redigeeri"]).DropDownItems[3].Enabled = true;
            ((ToolStripMenuItem)m_cMenüüRiba.Items["Redigeeri"]).DropDownItems[4].Enabled = true;
            ((ToolStripMenuItem)m_cMenüüRiba.Items["Redigeeri"]).DropDownItems[5].Enabled = true;
            ((ToolStripMenuItem)m_cMenüüRiba.Items["Redigeeri"]).DropDownItems[6].Enabled = true;
            ((ToolStripMenuItem)m_cMenüüRiba.Items["Redigeeri"]).DropDownItems[8].Enabled = true;
            ((ToolStripMenuItem)m_cMenüüRiba.Items["Redigeeri"]).DropDownItems[10].Enabled = true;
            ((ToolStripMenuItem)m_cMenüüRiba.Items["Redigeeri"]).DropDownItems[11].Enabled = true;
            ((ToolStripMenuItem)m_cMenüüRiba.Items["Lisa"]).DropDownItems[0].Enabled = true;
            ((ToolStripMenuItem)m_cMenüüRiba.Items["Vorminda"]).DropDownItems[0].Enabled = true;
            ((ToolStripMenuItem)m_cMenüüRiba.Items["Vorminda"]).DropDownItems[1].Enabled = true;
            ((ToolStripMenuItem)m_cMenüüRiba.Items["Vorminda"]).DropDownItems[3].Enabled = true;
            ((ToolStripMenuItem)m_cMenüüRiba.Items["Vaade"]).DropDownItems[0].Enabled = true;
            ((ToolStripMenuItem)m_cMenüüRiba.Items["Abi"]).DropDownItems[0].Enabled = true;

            // These indices count the separators too; they must match the order in which
            // AsustaStandardRiba adds items. Enabled here: Uus 0, Ava 1, Salvesta 3, undo 5, redo
            // 6, cut 8, copy 9, paste 10 and Prindi 12.
            m_cStandardRiba.Items[0].Enabled = true;
            m_cStandardRiba.Items[1].Enabled = true;
            m_cStandardRiba.Items[3].Enabled = true;
            m_cStandardRiba.Items[5].Enabled = true;
            m_cStandardRiba.Items[6].Enabled = true;
            m_cStandardRiba.Items[8].Enabled = true;
            m_cStandardRiba.Items[9].Enabled = true;
            m_cStandardRiba.Items[10].Enabled = true;
            m_cStandardRiba.Items[12].Enabled = true;
            // Indices follow AsustaVormingRiba: 0 and 1 are the font and size combo boxes, 3 to 6
            // and 8 to 9 the character style buttons, 11 to 14 the alignments, 16 highlight and 17
            // text colour. Separators sit at 2, 7, 10 and 15.
            m_cVormingRiba.Items[0].Enabled = true;
            m_cVormingRiba.Items[1].Enabled = true;
            m_cVormingRiba.Items[3].Enabled = true;
            m_cVormingRiba.Items[4].Enabled = true;
            m_cVormingRiba.Items[5].Enabled = true;
            m_cVormingRiba.Items[6].Enabled = true;
            m_cVormingRiba.Items[8].Enabled = true;
            m_cVormingRiba.Items[9].Enabled = true;
            m_cVormingRiba.Items[11].Enabled = true;
            m_cVormingRiba.Items[12].Enabled = true;
            m_cVormingRiba.Items[13].Enabled = true;
            m_cVormingRiba.Items[14].Enabled = true;
            m_cVormingRiba.Items[16].Enabled = true;
            m_cVormingRiba.Items[17].Enabled = true;
            
            // The cast assumes every MDI child is a Dokument, which holds for the windows this
            // form creates. The call lets the newly active document push its own state with the
            // flags given.
            if (ActiveMdiChild != null)
            {
                ((Dokument)ActiveMdiChild).m_cÜmbris.Värskenda(false, true, false, false);
            }
        }

        /// <summary>
        /// Lülitab välja dokumendiga seotud menüüpunktid ja nupud ning tühjendab nende oleku.
        /// </summary>
        private void DokumentMitteAktiivne()
        {
            ((ToolStripMenuItem)m_cMenüüRiba.Items["Fail"]).DropDownItems[0].Enabled = true;
            ((ToolStripMenuItem)m_cMenüüRiba.Items["Fail"]).DropDownItems[1].Enabled = true;
            ((ToolStripMenuItem)m_cMenüüRiba.Items["Fail"]).DropDownItems[3].Enabled = false;
            ((ToolStripMenuItem)m_cMenüüRiba.Items["Fail"]).DropDownItems[5].Enabled = false;
            ((ToolStripMenuItem)m_cMenüüRiba.Items["Fail"]).DropDownItems[6].Enabled = false;
            ((ToolStripMenuItem)m_cMenüüRiba.Items["Fail"]).DropDownItems[8].Enabled = false;
            ((ToolStripMenuItem)m_cMenüüRiba.Items["Fail"]).DropDownItems[10].Enabled = false;
            ((ToolStripMenuItem)m_cMenüüRiba.Items["Fail"]).DropDownItems[11].Enabled = false;
            ((ToolStripMenuItem)m_cMenüüRiba.Items["Fail"]).DropDownItems[13].Enabled = true;
            ((ToolStripMenuItem)m_cMenüüRiba.Items["Redigeeri"]).DropDownItems[0].Enabled = false;
            ((ToolStripMenuItem)m_cMenüüRiba.Items["Redigeeri"]).DropDownItems[1].Enabled = false;
            ((ToolStripMenuItem)m_cMenüüRiba.Items["Redigeeri"]).DropDownItems[3].Enabled = false;
            ((ToolStripMenuItem)m_cMenüüRiba.Items["Redigeeri"]).DropDownItems[4].Enabled = false;
            ((ToolStripMenuItem)m_cMenüüRiba.Items["Redigeeri"]).DropDownItems[5].Enabled = false;
            ((ToolStripMenuItem)m_cMenüüRiba.Items["Redigeeri"]).DropDownItems[6].Enabled = false;
            ((ToolStripMenuItem)m_cMenüüRiba.Items["Redigeeri"]).DropDownItems[8].Enabled = false;
            ((ToolStripMenuItem)m_cMenüüRiba.Items["Redigeeri"]).DropDownItems[10].Enabled = false;
            ((ToolStripMenuItem)m_cMenüüRiba.Items["Redigeeri"]).DropDownItems[11].Enabled = false;
            ((ToolStripMenuItem)m_cMenüüRiba.Items["Lisa"]).DropDownItems[0].Enabled = false;
            ((ToolStripMenuItem)m_cMenüüRiba.Items["Vorminda"]).DropDownItems[0].Enabled = false;
            ((ToolStripMenuItem)m_cMenüüRiba.Items["Vorminda"]).DropDownItems[1].Enabled = false;
            ((ToolStripMenuItem)m_cMenüüRiba.Items["Vorminda"]).DropDownItems[3].Enabled = false;
            ((ToolStripMenuItem)m_cMenüüRiba.Items["Vaade"]).DropDownItems[0].Enabled = false;
            ((ToolStripMenuItem)m_cMenüüRiba.Items["Abi"]).DropDownItems[0].Enabled = true;

            // New, Open, Exit (Fail index 13) and the Abi item stay usable; everything that acts
            // on a document is switched off, both in the menu lines above and on the two strips.
            m_cStandardRiba.Items[0].Enabled = true;
            m_cStandardRiba.Items[1].Enabled = true;
            m_cStandardRiba.Items[3].Enabled = false;
            m_cStandardRiba.Items[5].Enabled = false;
            m_cStandardRiba.Items[6].Enabled = false;
            m_cStandardRiba.Items[8].Enabled = false;
            m_cStandardRiba.Items[9].Enabled = false;
            m_cStandardRiba.Items[10].Enabled = false;
            m_cStandardRiba.Items[12].Enabled = false;
            m_cVormingRiba.Items[0].Enabled = false;
            m_cVormingRiba.Items[1].Enabled = false;
            m_cVormingRiba.Items[3].Enabled = false;
            m_cVormingRiba.Items[4].Enabled = false;
            m_cVormingRiba.Items[5].Enabled = false;
            m_cVormingRiba.Items[6].Enabled = false;
            m_cVormingRiba.Items[8].Enabled = false;
            m_cVormingRiba.Items[9].Enabled = false;
            m_cVormingRiba.Items[11].Enabled = false;
            m_cVormingRiba.Items[12].Enabled = false;
            m_cVormingRiba.Items[13].Enabled = false;
            m_cVormingRiba.Items[14].Enabled = false;
            m_cVormingRiba.Items[16].Enabled = false;
            m_cVormingRiba.Items[17].Enabled = false;
            // Clears the font name and size shown in the two combo boxes and unchecks every style
            // and alignment button, so no state from a closed document stays visible.
            m_cVormingRiba.Items[0].Text = "";
            m_cVormingRiba.Items[1].Text = "";
            ((ToolStripButton)m_cVormingRiba.Items[3]).Checked = false;
            ((ToolStripButton)m_cVormingRiba.Items[4]).Checked = false;
            ((ToolStripButton)m_cVormingRiba.Items[5]).Checked = false;
            ((ToolStripButton)m_cVormingRiba.Items[6]).Checked = false;
            ((ToolStripButton)m_cVormingRiba.Items[8]).Checked = false;
            ((ToolStripButton)m_cVormingRiba.Items[9]).Checked = false;
            ((ToolStripButton)m_cVormingRiba.Items[11]).Checked = false;
            ((ToolStripButton)m_cVormingRiba.Items[12]).Checked = false;
            ((ToolStripButton)m_cVormingRiba.Items[13]).Checked = false;
            ((ToolStripButton)m_cVormingRiba.Items[14]).Checked = false;
            // Emptied here and refilled by SätiRibad once a document reports its caret position
            // again.
            m_cInfoPealdis.Text = "";
            m_cRidaPealdis.Text = "";
            m_cVeergPealdis.Text = "";
        }

        /// <summary>
        /// Sätib ribade nuppude oleku valitud elemendi ja paragrahvi järgi.
        /// </summary>
        public void SätiRibad(bool bVõtaTagasi, bool bTeeUuesti, bool bLõika, bool bKopeeri, bool bKleebi, ELEMENT ValitudElement, PARAGRAAF ValitudParagraaf, int nRida, int nVeerg, bool bVormindaPilt)
        {
            ((ToolStripMenuItem)m_cMenüüRiba.Items["Redigeeri"]).DropDownItems[0].Enabled = bVõtaTagasi;
            ((ToolStripMenuItem)m_cMenüüRiba.Items["Redigeeri"]).DropDownItems[1].Enabled = bTeeUuesti;
            // Each edit flag drives both the menu item and the matching toolbar button: undo is
            // menu 0 and button 5, redo is menu 1 and button 6. This keeps the two controls in
            // step.
            m_cStandardRiba.Items[5].Enabled = bVõtaTagasi;
            m_cStandardRiba.Items[6].Enabled = bTeeUuesti;
            ((ToolStripMenuItem)m_cMenüüRiba.Items["Redigeeri"]).DropDownItems[3].Enabled = bLõika;
            ((ToolStripMenuItem)m_cMenüüRiba.Items["Redigeeri"]).DropDownItems[4].Enabled = bKopeeri;
            ((ToolStripMenuItem)m_cMenüüRiba.Items["Redigeeri"]).DropDownItems[5].Enabled = bKleebi;
            // Cut, copy and paste mirror Redigeeri items 3, 4 and 5 on buttons 8, 9 and 10.
            m_cStandardRiba.Items[8].Enabled = bLõika;
            m_cStandardRiba.Items[9].Enabled = bKopeeri;
            m_cStandardRiba.Items[10].Enabled = bKleebi;
            ((ToolStripMenuItem)m_cMenüüRiba.Items["Vorminda"]).DropDownItems[3].Enabled = bVormindaPilt;

            // ValitudElement and ValitudParagraaf are dereferenced without a check, so callers
            // must pass non-null objects. The size shows as plain text, e.g. 12 becomes "12".
            m_cVormingRiba.Items[0].Text = ValitudElement.m_KIRI.m_strKirjatüüp;
            m_cVormingRiba.Items[1].Text = ValitudElement.m_KIRI.m_nSuurus.ToString();
            ((ToolStripButton)m_cVormingRiba.Items[3]).Checked = ValitudElement.m_KIRI.m_bPaks;
            ((ToolStripButton)m_cVormingRiba.Items[4]).Checked = ValitudElement.m_KIRI.m_bKaldkiri;
            ((ToolStripButton)m_cVormingRiba.Items[5]).Checked = ValitudElement.m_KIRI.m_bAllakriipsutatud;
            ((ToolStripButton)m_cVormingRiba.Items[6]).Checked = ValitudElement.m_KIRI.m_bLäbikriipsutatud;
            ((ToolStripButton)m_cVormingRiba.Items[8]).Checked = ValitudElement.m_KIRI.m_bÜlaindeks;
            ((ToolStripButton)m_cVormingRiba.Items[9]).Checked = ValitudElement.m_KIRI.m_bAlaindeks;
            ((ToolStripButton)m_cVormingRiba.Items[11]).Checked = ValitudParagraaf.m_Joondus == PARAGRAAF.HoriJoondus.VASAK;
            ((ToolStripButton)m_cVormingRiba.Items[12]).Checked = ValitudParagraaf.m_Joondus == PARAGRAAF.HoriJoondus.KESK;
            ((ToolStripButton)m_cVormingRiba.Items[13]).Checked = ValitudParagraaf.m_Joondus == PARAGRAAF.HoriJoondus.PAREM;
            ((ToolStripButton)m_cVormingRiba.Items[14]).Checked = ValitudParagraaf.m_Joondus == PARAGRAAF.HoriJoondus.RÖÖP;

            // Row and column are shown as given, e.g. nRida 3 and nVeerg 7 display "Rida 3" and
            // "Veerg 7".
            m_cInfoPealdis.Text = "Valmis";
            m_cRidaPealdis.Text = "Rida " + Convert.ToString(nRida);
            m_cVeergPealdis.Text = "Veerg " + Convert.ToString(nVeerg);
        }

        /// <summary>
        /// Tekitab standardriba ja asustab selle nuppudega.
        /// </summary>
        private void AsustaStandardRiba()
        {
            // The icons are scaled to 56 by 56 pixels; the format strip uses the same size.
            m_cStandardRiba.ImageScalingSize = new System.Drawing.Size(56, 56);
            
            // Resulting item indices: Uus 0, Ava 1, separator 2, Salvesta 3, separator 4, undo 5,
            // redo 6, separator 7, cut 8, copy 9, paste 10, separator 11, Prindi 12. The enable
            // code elsewhere relies on this order.
            ToolStripButton cUusNupp = new ToolStripButton();
            cUusNupp.ToolTipText = "Uus dokument";
            m_cStandardRiba.Items.Add(cUusNupp);
            cUusNupp.Image = Properties.Resources.Uus;
            // White pixels in the icon are drawn transparent; every button on both strips uses the
            // same setting.
            cUusNupp.ImageTransparentColor = Color.FromArgb(255, 255, 255);
            cUusNupp.Click += new EventHandler(this.UusNupp_Click);

            ToolStripButton cAvaNupp = new ToolStripButton();
            cAvaNupp.ToolTipText = "Ava dokument";
            m_cStandardRiba.Items.Add(cAvaNupp);
            cAvaNupp.Image = Properties.Resources.Ava;
            cAvaNupp.ImageTransparentColor = Color.FromArgb(255, 255, 255);
            cAvaNupp.Click += new EventHandler(this.AvaNupp_Click);

            // Separators take up indices too, which is why the index lists skip 2, 4, 7 and 11.
            m_cStandardRiba.Items.Add(new ToolStripSeparator());

            ToolStripButton cSalvestaNupp = new ToolStripButton();
            cSalvestaNupp.ToolTipText = "Salvesta dokument";
            m_cStandardRiba.Items.Add(cSalvestaNupp);
            cSalvestaNupp.Image = Properties.Resources.Salvesta;
            cSalvestaNupp.ImageTransparentColor = Color.FromArgb(255, 255, 255);
            cSalvestaNupp.Click += new EventHandler(this.SalvestaNupp_Click);

            m_cStandardRiba.Items.Add(new ToolStripSeparator());

            ToolStripButton cVõtaTagasiNupp = new ToolStripButton();
            cVõtaTagasiNupp.ToolTipText = "Võta tegevus tagasi";
            m_cStandardRiba.Items.Add(cVõtaTagasiNupp);
            cVõtaTagasiNupp.Image = Properties.Resources.Võta_tagasi;
            cVõtaTagasiNupp.ImageTransparentColor = Color.FromArgb(255, 255, 255);
            cVõtaTagasiNupp.Click += new EventHandler(this.VõtaTagasiNupp_Click);

            ToolStripButton cTeeUuestiNupp = new ToolStripButton();
            cTeeUuestiNupp.ToolTipText = "Tee tegevus uuesti";
            m_cStandardRiba.Items.Add(cTeeUuestiNupp);
            cTeeUuestiNupp.Image = Properties.Resources.Tee_uuesti;
            cTeeUuestiNupp.ImageTransparentColor = Color.FromArgb(255, 255, 255);
            cTeeUuestiNupp.Click += new EventHandler(this.TeeUuestiNupp_Click);

            m_cStandardRiba.Items.Add(new ToolStripSeparator());

            ToolStripButton cLõikaNupp = new ToolStripButton();
            cLõikaNupp.ToolTipText = "Lõikab lõikelauda";
            m_cStandardRiba.Items.Add(cLõikaNupp);
            cLõikaNupp.Image = Properties.Resources.Lõika;
            cLõikaNupp.ImageTransparentColor = Color.FromArgb(255, 255, 255);
            cLõikaNupp.Click += new EventHandler(this.LõikaNupp_Click);

            ToolStripButton cKopeeriNupp = new ToolStripButton();
            cKopeeriNupp.ToolTipText = "Kopeerib lõikelauda";
            m_cStandardRiba.Items.Add(cKopeeriNupp);
            cKopeeriNupp.Image = Properties.Resources.Kopeeri;
            cKopeeriNupp.ImageTransparentColor = Color.FromArgb(255, 255, 255);
            cKopeeriNupp.Click += new EventHandler(this.KopeeriNupp_Click);

            ToolStripButton cKleebiNupp = new ToolStripButton();
            cKleebiNupp.ToolTipText = "Kleebib lõikelauast";
            m_cStandardRiba.Items.Add(cKleebiNupp);
            cKleebiNupp.Image = Properties.Resources.Kleebi;
            cKleebiNupp.ImageTransparentColor = Color.FromArgb(255, 255, 255);
            cKleebiNupp.Click += new EventHandler(this.KleebiNupp_Click);

            m_cStandardRiba.Items.Add(new ToolStripSeparator());

            ToolStripButton cPrindiNupp = new ToolStripButton();
            cPrindiNupp.ToolTipText = "Prindi dokument";
            m_cStandardRiba.Items.Add(cPrindiNupp);
            cPrindiNupp.Image = Properties.Resources.Prindi;
            cPrindiNupp.ImageTransparentColor = Color.FromArgb(255, 255, 255);
            cPrindiNupp.Click += new EventHandler(this.PrindiNupp_Click);
        }

        /// <summary>
        /// Kleebib lõikelauast.
        /// </summary>
        private void KleebiNupp_Click(object sender, EventArgs e)
        {
            // Like every forwarding handler here, it does nothing when no document window is
            // active. Otherwise the command goes to the active window's m_cÜmbris.
            if (ActiveMdiChild != null)
            {
                ((Dokument)ActiveMdiChild).m_cÜmbris.KleebiLõikelauast();
            }
        }

        /// <summary>
        /// Kopeerib lõikelauda.
        /// </summary>
        private void KopeeriNupp_Click(object sender, EventArgs e)
        {
            if (ActiveMdiChild != null)
            {
                ((Dokument)ActiveMdiChild).m_cÜmbris.KopeeriLõikelauda();
            }
        }

        /// <summary>
        /// Lõikab lõikelauda.
        /// </summary>
        private void LõikaNupp_Click(object sender, EventArgs e)
        {
            if (ActiveMdiChild != null)
            {
                ((Dokument)ActiveMdiChild).m_cÜmbris.LõikelaudLõika();
            }
        }

        /// <summary>
        /// Prindib dokumendi.
        /// </summary>
        private void PrindiNupp_Click(object sender, EventArgs e)
        {
            // Prindi checks for an active document itself.
            Prindi();
        }

        /// <summary>
        /// Teeb tagasivõetud tegevuse uuesti.
        /// </summary>
        private void TeeUuestiNupp_Click(object sender, EventArgs e)
        {
            if (ActiveMdiChild != null)
            {
                ((Dokument)ActiveMdiChild).m_cÜmbris.UuestiTegema();
            }
        }

        /// <summary>
        /// Võtab tegevuse tagasi.
        /// </summary>
        private void VõtaTagasiNupp_Click(object sender, EventArgs e)
        {
            if (ActiveMdiChild != null)
            {
                ((Dokument)ActiveMdiChild).m_cÜmbris.TagasiVõtma();
            }
        }

        /// <summary>
        /// Salvestab faili.
        /// </summary>
        private void SalvestaNupp_Click(object sender, EventArgs e)
        {
            if (ActiveMdiChild != null)
            {
                ((Dokument)ActiveMdiChild).m_cÜmbris.Salvesta();
            }
        }

        /// <summary>
        /// Avab faili.
        /// </summary>
        private void AvaNupp_Click(object sender, EventArgs e)
        {
            // Ava opens a new window only after a file is chosen.
            Ava();
        }

        /// <summary>
        /// Loob uue dokumendiakna.
        /// </summary>
        private void UusNupp_Click(object sender, EventArgs e)
        {
            // Same as the Fail > Uus menu item. The window gets this form as its constructor
            // argument and fills the MDI client area.
            Dokument Uus = new Dokument(this);
            Uus.MdiParent = this;
            Uus.Dock = DockStyle.Fill;
            Uus.Show();
        }

        /// <summary>
        /// Teeb progressbar'i ja olekuriba pealdised.
        /// </summary>
        private void AsustaOlekuriba()
        {
            // The progress bar stays hidden until other code uses the public m_cProgress field to
            // show it.
            m_cProgress = new ToolStripProgressBar();

            m_cInfoPealdis = new ToolStripLabel();
            m_cRidaPealdis = new ToolStripLabel();
            m_cVeergPealdis = new ToolStripLabel();

            // AutoSize is turned off so the fixed widths of 250 and 120 hold. Otherwise the labels
            // would resize as their text changes.
            m_cInfoPealdis.AutoSize = false;
            m_cInfoPealdis.Width = 250;
            m_cInfoPealdis.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            m_cRidaPealdis.AutoSize = false;
            m_cRidaPealdis.Width = 120;
            m_cRidaPealdis.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            m_cVeergPealdis.AutoSize = false;
            m_cVeergPealdis.Width = 120;
            m_cVeergPealdis.TextAlign = System.Drawing.ContentAlignment.TopLeft;

            // Items appear from left to right in the order they are added: info, row, column, then
            // the progress bar.
            m_cOlekuriba.Items.Add(m_cInfoPealdis);
            m_cOlekuriba.Items.Add(m_cRidaPealdis);
            m_cOlekuriba.Items.Add(m_cVeergPealdis);
            m_cOlekuriba.Items.Add(m_cProgress);
            m_cProgress.Visible = false;
        }

        /// <summary>
        /// Tekitab vormindusriba ja asustab selle nuppudega.
        /// </summary>
        private void AsustaVormingRiba()
        {
            // Item indices here: font 0, size 1, separator 2, bold 3, italic 4, underline 5,
            // strike 6, separator 7, superscript 8, subscript 9, separator 10, left 11, centre 12,
            // right 13, justify 14, separator 15, highlight 16, colour 17.
            m_cVormingRiba.ImageScalingSize = new System.Drawing.Size(56, 56);

            // EnterLiitboks reports the chosen or entered value as a string through
            // ElementKlikkidaSündmus, and the handler passes it on unchanged.
            EnterLiitboks cKirjatüüpLiit = new EnterLiitboks();
            cKirjatüüpLiit.Width = 240;
            cKirjatüüpLiit.ToolTipText = "Kirjatüüp";
            m_cVormingRiba.Items.Add(cKirjatüüpLiit);
            cKirjatüüpLiit.ElementKlikkidaSündmus += new ElementKlikkida(KirjatüüpLiit_ElementKlikkidaSündmus);
            // Only the families of the embedded collection are offered, not the fonts installed on
            // the system. The constructor has filled the collection by the time Load runs.
            foreach (System.Drawing.FontFamily cPerekond in g_FontKogumik.Families)
            {
                cKirjatüüpLiit.Items.Add(cPerekond.Name);
            }

            EnterLiitboks cKirjasuurusLiit = new EnterLiitboks();
            // AutoSize is turned off so the 60-pixel width takes effect on this narrow box.
            cKirjasuurusLiit.AutoSize = false;
            cKirjasuurusLiit.Width = 60;
            cKirjasuurusLiit.ToolTipText = "Kirjasuurus";
            m_cVormingRiba.Items.Add(cKirjasuurusLiit);
            cKirjasuurusLiit.ElementKlikkidaSündmus += new ElementKlikkida(KirjasuurusLiit_ElementKlikkidaSündmus);
            // The sizes are strings; VormindaKirjasuurus receives the text as it is, e.g. "12".
            cKirjasuurusLiit.Items.Add("8");
            cKirjasuurusLiit.Items.Add("9");
            cKirjasuurusLiit.Items.Add("10");
            cKirjasuurusLiit.Items.Add("11");
            cKirjasuurusLiit.Items.Add("12");
            cKirjasuurusLiit.Items.Add("13");
            cKirjasuurusLiit.Items.Add("14");
            cKirjasuurusLiit.Items.Add("16");
            cKirjasuurusLiit.Items.Add("18");
            cKirjasuurusLiit.Items.Add("20");
            cKirjasuurusLiit.Items.Add("24");
            cKirjasuurusLiit.Items.Add("28");
            cKirjasuurusLiit.Items.Add("32");
            cKirjasuurusLiit.Items.Add("48");
            cKirjasuurusLiit.Items.Add("72");

            // Separator at index 2.
            m_cVormingRiba.Items.Add(new ToolStripSeparator());

            ToolStripButton cPaksNupp = new ToolStripButton();
            cPaksNupp.ToolTipText = "Kiri rasvane";
            m_cVormingRiba.Items.Add(cPaksNupp);
            cPaksNupp.Image = Properties.Resources.Paks;
            cPaksNupp.ImageTransparentColor = Color.FromArgb(255, 255, 255);
            cPaksNupp.Click += new EventHandler(this.PaksNupp_Click);

            ToolStripButton cKaldkiriNupp = new ToolStripButton();
            cKaldkiriNupp.ToolTipText = "Kiri kaldkiri";
            m_cVormingRiba.Items.Add(cKaldkiriNupp);
            cKaldkiriNupp.Image = Properties.Resources.Kaldkiri;
            cKaldkiriNupp.ImageTransparentColor = Color.FromArgb(255, 255, 255);
            cKaldkiriNupp.Click += new EventHandler(this.KaldkiriNupp_Click);

            ToolStripButton cAllakriipsutatudNupp = new ToolStripButton();
            cAllakriipsutatudNupp.ToolTipText = "Kiri allakriipsutatud";
            m_cVormingRiba.Items.Add(cAllakriipsutatudNupp);
            cAllakriipsutatudNupp.Image = Properties.Resources.Allakriipsutama;
            cAllakriipsutatudNupp.ImageTransparentColor = Color.FromArgb(255, 255, 255);
            cAllakriipsutatudNupp.Click += new EventHandler(this.AllakriipsutatudNupp_Click);

            ToolStripButton cLäbikriipsutatudNupp = new ToolStripButton();
            cLäbikriipsutatudNupp.ToolTipText = "Kiri läbikriipsutatud";
            m_cVormingRiba.Items.Add(cLäbikriipsutatudNupp);
            cLäbikriipsutatudNupp.Image = Properties.Resources.Läbikriipsutama;
            cLäbikriipsutatudNupp.ImageTransparentColor = Color.FromArgb(255, 255, 255);
            cLäbikriipsutatudNupp.Click += new EventHandler(this.LäbikriipsutatudNupp_Click);

            m_cVormingRiba.Items.Add(new ToolStripSeparator());

            ToolStripButton cÜlaindeksNupp = new ToolStripButton();
            cÜlaindeksNupp.ToolTipText = "Kiri ülaindeks";
            m_cVormingRiba.Items.Add(cÜlaindeksNupp);
            cÜlaindeksNupp.Image = Properties.Resources.Ülaindeks;
            cÜlaindeksNupp.ImageTransparentColor = Color.FromArgb(255, 255, 255);
            cÜlaindeksNupp.Click += new EventHandler(this.ÜlaindeksNupp_Click);

            ToolStripButton cAlaindeksNupp = new ToolStripButton();
            cAlaindeksNupp.ToolTipText = "Kiri alaindeks";
            m_cVormingRiba.Items.Add(cAlaindeksNupp);
            cAlaindeksNupp.Image = Properties.Resources.Alaindeks;
            cAlaindeksNupp.ImageTransparentColor = Color.FromArgb(255, 255, 255);
            cAlaindeksNupp.Click += new EventHandler(this.AlaindeksNupp_Click);

            m_cVormingRiba.Items.Add(new ToolStripSeparator());

            ToolStripButton cJoonVasakNupp = new ToolStripButton();
            cJoonVasakNupp.ToolTipText = "Vasak joondus";
            m_cVormingRiba.Items.Add(cJoonVasakNupp);
            cJoonVasakNupp.Image = Properties.Resources.Vasak;
            cJoonVasakNupp.ImageTransparentColor = Color.FromArgb(255, 255, 255);
            cJoonVasakNupp.Click += new EventHandler(this.JoonVasakNupp_Click);

            ToolStripButton cJoonKeskNupp = new ToolStripButton();
            cJoonKeskNupp.ToolTipText = "Keskel joondus";
            m_cVormingRiba.Items.Add(cJoonKeskNupp);
            cJoonKeskNupp.Image = Properties.Resources.Keskel;
            cJoonKeskNupp.ImageTransparentColor = Color.FromArgb(255, 255, 255);
            cJoonKeskNupp.Click += new EventHandler(this.JoonKeskNupp_Click);

            ToolStripButton cJoonParemNupp = new ToolStripButton();
            cJoonParemNupp.ToolTipText = "Parem joondus";
            m_cVormingRiba.Items.Add(cJoonParemNupp);
            cJoonParemNupp.Image = Properties.Resources.Parem;
            cJoonParemNupp.ImageTransparentColor = Color.FromArgb(255, 255, 255);
            cJoonParemNupp.Click += new EventHandler(this.JoonParemNupp_Click);

            ToolStripButton cJoonRööpNupp = new ToolStripButton();
            cJoonRööpNupp.ToolTipText = "Rööp joondus";
            m_cVormingRiba.Items.Add(cJoonRööpNupp);
            cJoonRööpNupp.Image = Properties.Resources.Rööp;
            cJoonRööpNupp.ImageTransparentColor = Color.FromArgb(255, 255, 255);
            cJoonRööpNupp.Click += new EventHandler(this.JoonRööpNupp_Click);

            m_cVormingRiba.Items.Add(new ToolStripSeparator());

            ToolStripButton cEsiletõstNupp = new ToolStripButton();
            cEsiletõstNupp.ToolTipText = "Esiletõst";
            m_cVormingRiba.Items.Add(cEsiletõstNupp);
            cEsiletõstNupp.Image = Properties.Resources.Esiletõst;
            cEsiletõstNupp.ImageTransparentColor = Color.FromArgb(255, 255, 255);
            cEsiletõstNupp.Click += new EventHandler(this.EsiletõstNupp_Click);

            ToolStripButton cKirjavärvNupp = new ToolStripButton();
            cKirjavärvNupp.ToolTipText = "Kirjavärv";
            m_cVormingRiba.Items.Add(cKirjavärvNupp);
            cKirjavärvNupp.Image = Properties.Resources.Tekstivärv;
            cKirjavärvNupp.ImageTransparentColor = Color.FromArgb(255, 255, 255);
            cKirjavärvNupp.Click += new EventHandler(this.KirjavärvNupp_Click);
        }

        /// <summary>
        /// Võimaldab valida kirjatoonivärvi.
        /// </summary>
        private void KirjavärvNupp_Click(object sender, EventArgs e)
        {
            // A new picker and popup are built on every click; the picker starts on the selected
            // element's current text colour.
            if (ActiveMdiChild != null)
            {
                ELEMENT ValitudElement = ((Dokument)ActiveMdiChild).m_cÜmbris.TooValitudElement();
                // The clicked button is used only for its position, so the popup opens under it.
                ToolStripButton Nupp = sender as ToolStripButton;

                // The constructor flag is false here and true for the highlight picker.
                VärviMärkija Märkija = new VärviMärkija(false);
                Märkija.Värv = ValitudElement.m_KIRI.m_nKirjavärv;
                // Margins and padding are zeroed so the popup is the size of the hosted picker.
                ToolStripDropDown Menüü = new ToolStripDropDown();
                Menüü.Margin = Padding.Empty;
                Menüü.Padding = Padding.Empty;
                ToolStripControlHost MärkijaHost = new ToolStripControlHost(Märkija);
                MärkijaHost.Margin = Padding.Empty;
                MärkijaHost.Padding = Padding.Empty;
                Menüü.Items.Add(MärkijaHost);
                // Bounds is relative to the strip, so (Left, Bottom) in the strip's coordinates
                // puts the popup's corner at the button's lower left.
                Menüü.Show(m_cVormingRiba, new Point(Nupp.Bounds.Left, Nupp.Bounds.Bottom));
                Märkija.Focus();
                // Only this new picker carries the handler, so a pick reaches VormindaKirjavärv
                // once per popup.
                Märkija.VärvKlikkidaSündmus += new VärvKlikkida(this.KirjavärvMärkija_VärvKlikkidaSündmus);
            }
        }
        /// <summary>
        /// Receives the colour as an int and applies it to the document active at the moment of the
        /// pick.
        /// </summary>
        private void KirjavärvMärkija_VärvKlikkidaSündmus(int nVärv)
        {
            ((Dokument)ActiveMdiChild).m_cÜmbris.VormindaKirjavärv(nVärv);
        }

        /// <summary>
        /// Võimaldab valida esiletõstetooni värvi.
        /// </summary>
        private void EsiletõstNupp_Click(object sender, EventArgs e)
        {
            // Same flow as the text colour button, but it starts from the element's m_nEsiletõst
            // value and applies the pick with VormindaEsiletõst.
            if (ActiveMdiChild != null)
            {
                ELEMENT ValitudElement = ((Dokument)ActiveMdiChild).m_cÜmbris.TooValitudElement();
                ToolStripButton Nupp = sender as ToolStripButton;

                VärviMärkija Märkija = new VärviMärkija(true);
                Märkija.Värv = ValitudElement.m_nEsiletõst;
                ToolStripDropDown Menüü = new ToolStripDropDown();
                Menüü.Margin = Padding.Empty;
                Menüü.Padding = Padding.Empty;
                ToolStripControlHost MärkijaHost = new ToolStripControlHost(Märkija);
                MärkijaHost.Margin = Padding.Empty;
                MärkijaHost.Padding = Padding.Empty;
                Menüü.Items.Add(MärkijaHost);
                Menüü.Show(m_cVormingRiba, new Point(Nupp.Bounds.Left, Nupp.Bounds.Bottom));
                Märkija.Focus();
                Märkija.VärvKlikkidaSündmus += new VärvKlikkida(this.EsiletõstMärkija_VärvKlikkidaSündmus);
            }
        }
        /// <summary>
        /// Receives the picked highlight colour as an int and passes it to the active document's
        /// m_cÜmbris.
        /// </summary>
        private void EsiletõstMärkija_VärvKlikkidaSündmus(int nVärv)
        {
            ((Dokument)ActiveMdiChild).m_cÜmbris.VormindaEsiletõst(nVärv);
        }

        /// <summary>
        /// Võimaldab võtta rööpjoondust.
        /// </summary>
        private void JoonRööpNupp_Click(object sender, EventArgs e)
        {
            // Each alignment button sends one HoriJoondus value. Which button shows checked is
            // decided later in SätiRibad by comparing the paragraph's m_Joondus.
            if (ActiveMdiChild != null)
            {
                ((Dokument)ActiveMdiChild).m_cÜmbris.SätiParagraaf(PARAGRAAF.HoriJoondus.RÖÖP);
            }
        }

        /// <summary>
        /// Võimaldab võtta paremjoondust.
        /// </summary>
        private void JoonParemNupp_Click(object sender, EventArgs e)
        {
            if (ActiveMdiChild != null)
            {
                ((Dokument)ActiveMdiChild).m_cÜmbris.SätiParagraaf(PARAGRAAF.HoriJoondus.PAREM);
            }
        }

        /// <summary>
        /// Võimaldab võtta keskjoondust.
        /// </summary>
        private void JoonKeskNupp_Click(object sender, EventArgs e)
        {
            if (ActiveMdiChild != null)
            {
                ((Dokument)ActiveMdiChild).m_cÜmbris.SätiParagraaf(PARAGRAAF.HoriJoondus.KESK);
            }
        }

        /// <summary>
        /// Võimaldab võtta vasakjoondust.
        /// </summary>
        private void JoonVasakNupp_Click(object sender, EventArgs e)
        {
            if (ActiveMdiChild != null)
            {
                ((Dokument)ActiveMdiChild).m_cÜmbris.SätiParagraaf(PARAGRAAF.HoriJoondus.VASAK);
            }
        }

        /// <summary>
        /// Võimaldab võtta alaindeksit.
        /// </summary>
        private void AlaindeksNupp_Click(object sender, EventArgs e)
        {
            // Subscript and superscript are separate commands on the active document; their
            // checked state also comes back through SätiRibad.
            if (ActiveMdiChild != null)
            {
                ((Dokument)ActiveMdiChild).m_cÜmbris.VormindaKiriAlaindeks();
            }
        }

        /// <summary>
        /// Võimaldab võtta ülaindeksit.
        /// </summary>
        private void ÜlaindeksNupp_Click(object sender, EventArgs e)
        {
            if (ActiveMdiChild != null)
            {
                ((Dokument)ActiveMdiChild).m_cÜmbris.VormindaKiriÜlaindeks();
            }
        }

        /// <summary>
        /// Võimaldab võtta läbikriipsutust.
        /// </summary>
        private void LäbikriipsutatudNupp_Click(object sender, EventArgs e)
        {
            if (ActiveMdiChild != null)
            {
                ((Dokument)ActiveMdiChild).m_cÜmbris.VormindaKiriLäbiKriipsutatud();
            }
        }

        /// <summary>
        /// Võimaldab võtta allakriipsutust.
        /// </summary>
        private void AllakriipsutatudNupp_Click(object sender, EventArgs e)
        {
            if (ActiveMdiChild != null)
            {
                ((Dokument)ActiveMdiChild).m_cÜmbris.VormindaKiriAllaKriipsutatud();
            }
        }

        /// <summary>
        /// Võimaldab võtta kaldkirja.
        /// </summary>
        private void KaldkiriNupp_Click(object sender, EventArgs e)
        {
            if (ActiveMdiChild != null)
            {
                ((Dokument)ActiveMdiChild).m_cÜmbris.VormindaKiriKaldkiri();
            }
        }

        /// <summary>
        /// Võimaldab võtta rasvast kirja.
        /// </summary>
        private void PaksNupp_Click(object sender, EventArgs e)
        {
            // Bold, italic, underline and strike each call a separate formatting method on the
            // active document.
            if (ActiveMdiChild != null)
            {
                ((Dokument)ActiveMdiChild).m_cÜmbris.VormindaKiriPaks();
            }
        }

        /// <summary>
        /// Võimaldab nupuga valida kirjasuurust.
        /// </summary>
        private void KirjasuurusLiit_ElementKlikkidaSündmus(string strVäärtus)
        {
            // strVäärtus is the combo box text, e.g. "14", or whatever the user typed.
            if (ActiveMdiChild != null)
            {
                ((Dokument)ActiveMdiChild).m_cÜmbris.VormindaKirjasuurus(strVäärtus);
            }
        }

        /// <summary>
        /// Võimaldab nupuga valida kirjatüüpi.
        /// </summary>
        private void KirjatüüpLiit_ElementKlikkidaSündmus(string strVäärtus)
        {
            // The family name is passed as listed in the combo box, which is the FontFamily.Name
            // of an embedded font.
            if (ActiveMdiChild != null)
            {
                ((Dokument)ActiveMdiChild).m_cÜmbris.VormindaKirjatüüp(strVäärtus);
            }
        }

        /// <summary>
        /// Tekitab menüüriba ja asustab selle nuppudega.
        /// </summary>
        private void AsustaMenüüRiba()
        {
            // Name is set apart from the "&Fail" text because the enable code looks menus up by
            // name, as in Items["Fail"]; the & only marks the access key. Fail item indices: Uus
            // 0, Ava 1, Sulge 3, Salvesta 5, Salvesta nimega 6, Lehekülje häälestus 8, Prindi
            // eelvaade 10, Prindi 11, Välju 13. Separators are at 2, 4, 7, 9 and 12.
            ToolStripMenuItem cFailMenüü = new ToolStripMenuItem("&Fail");
            cFailMenüü.Name = "Fail";
            ToolStripMenuItem cFailUusÜksus = new ToolStripMenuItem("&Uus");
            // ShortcutKeys work even while the menu is closed; the command runs the same Click
            // handler.
            cFailUusÜksus.ShortcutKeys = Keys.Control | Keys.U;
            cFailMenüü.DropDownItems.Add(cFailUusÜksus);
            cFailUusÜksus.Click += new EventHandler(this.FailUusÜksus_Click);
            ToolStripMenuItem cFailAvaÜksus = new ToolStripMenuItem("&Ava...");
            cFailAvaÜksus.ShortcutKeys = Keys.Control | Keys.A;
            cFailMenüü.DropDownItems.Add(cFailAvaÜksus);
            cFailAvaÜksus.Click += new EventHandler(this.FailAvaÜksus_Click);
            cFailMenüü.DropDownItems.Add(new ToolStripSeparator());
            ToolStripMenuItem cFailSulgeÜksus = new ToolStripMenuItem("&Sulge");
            cFailSulgeÜksus.ShortcutKeys = Keys.Control | Keys.C;
            cFailMenüü.DropDownItems.Add(cFailSulgeÜksus);
            cFailSulgeÜksus.Click += new EventHandler(this.FailSulgeÜksus_Click);
            cFailMenüü.DropDownItems.Add(new ToolStripSeparator());
            ToolStripMenuItem cFailSalvestaÜksus = new ToolStripMenuItem("S&alvesta");
            cFailSalvestaÜksus.ShortcutKeys = Keys.Control | Keys.S;
            cFailMenüü.DropDownItems.Add(cFailSalvestaÜksus);
            cFailSalvestaÜksus.Click += new EventHandler(this.FailSalvestaÜksus_Click);
            ToolStripMenuItem cFailSalvestaNimegaÜksus = new ToolStripMenuItem("Salvesta &nimega...");
            cFailMenüü.DropDownItems.Add(cFailSalvestaNimegaÜksus);
            cFailSalvestaNimegaÜksus.Click += new EventHandler(this.FailSalvestaNimegaÜksus_Click);
            cFailMenüü.DropDownItems.Add(new ToolStripSeparator());
            ToolStripMenuItem cLeheküljeHäälestusÜksus = new ToolStripMenuItem("&Lehekülje häälestus...");
            cLeheküljeHäälestusÜksus.ShortcutKeys = Keys.Control | Keys.L;
            cFailMenüü.DropDownItems.Add(cLeheküljeHäälestusÜksus);
            cLeheküljeHäälestusÜksus.Click += new EventHandler(this.FailLeheküljeHäälestusÜksus_Click);
            cFailMenüü.DropDownItems.Add(new ToolStripSeparator());
            ToolStripMenuItem cFailPrindiEelvaadeÜksus = new ToolStripMenuItem("Prindi &eelvaade");
            cFailMenüü.DropDownItems.Add(cFailPrindiEelvaadeÜksus);
            cFailPrindiEelvaadeÜksus.Click += new EventHandler(this.FailPrindiEelvaadeÜksus_Click);
            ToolStripMenuItem cFailPrindiÜksus= new ToolStripMenuItem("&Prindi...");
            cFailPrindiÜksus.ShortcutKeys = Keys.Control | Keys.P;
            cFailMenüü.DropDownItems.Add(cFailPrindiÜksus);
            cFailPrindiÜksus.Click += new EventHandler(this.FailPrindiÜksus_Click);
            cFailMenüü.DropDownItems.Add(new ToolStripSeparator());
            ToolStripMenuItem cFailVäljuÜksus = new ToolStripMenuItem("&Välju");
            cFailMenüü.DropDownItems.Add(cFailVäljuÜksus);
            cFailVäljuÜksus.Click += new EventHandler(this.FailVäljuÜksus_Click);
            m_cMenüüRiba.Items.Add(cFailMenüü);

            // Redigeeri item indices: undo 0, redo 1, cut 3, copy 4, paste 5, Kustuta 6, Vali kõik
            // 8, Otsi 10, Asenda 11. Separators are at 2, 7 and 9.
            ToolStripMenuItem cRedigeeriMenüü = new ToolStripMenuItem("&Redigeeri");
            cRedigeeriMenüü.Name = "Redigeeri";
            ToolStripMenuItem cRedigeeriVõtaTagasiÜksus = new ToolStripMenuItem("&Võta tagasi");
            cRedigeeriVõtaTagasiÜksus.ShortcutKeys = Keys.Control | Keys.T;
            cRedigeeriMenüü.DropDownItems.Add(cRedigeeriVõtaTagasiÜksus);
            cRedigeeriVõtaTagasiÜksus.Click += new EventHandler(this.RedigeeriVõtaTagasiÜksus_Click);
            ToolStripMenuItem cRedigeeriTeeUuestiÜksus = new ToolStripMenuItem("&Tee uuesti");
            cRedigeeriTeeUuestiÜksus.ShortcutKeys = Keys.Control | Keys.U;
            cRedigeeriMenüü.DropDownItems.Add(cRedigeeriTeeUuestiÜksus);
            cRedigeeriTeeUuestiÜksus.Click += new EventHandler(this.RedigeeriTeeUuestiÜksus_Click);
            cRedigeeriMenüü.DropDownItems.Add(new ToolStripSeparator());
            ToolStripMenuItem cRedigeeriLõikaÜksus = new ToolStripMenuItem("&Lõika");
            cRedigeeriLõikaÜksus.ShortcutKeys = Keys.Control | Keys.I;
            cRedigeeriMenüü.DropDownItems.Add(cRedigeeriLõikaÜksus);
            cRedigeeriLõikaÜksus.Click += new EventHandler(this.RedigeeriLõikaÜksus_Click);
            ToolStripMenuItem cRedigeeriKopeeriÜksus = new ToolStripMenuItem("&Kopeeri");
            cRedigeeriKopeeriÜksus.ShortcutKeys = Keys.Control | Keys.Insert;
            cRedigeeriMenüü.DropDownItems.Add(cRedigeeriKopeeriÜksus);
            cRedigeeriKopeeriÜksus.Click += new EventHandler(this.RedigeeriKopeeriÜksus_Click);
            ToolStripMenuItem cRedigeeriKleebiÜksus = new ToolStripMenuItem("Kl&eebi");
            cRedigeeriKleebiÜksus.ShortcutKeys = Keys.Shift | Keys.Insert;
            cRedigeeriMenüü.DropDownItems.Add(cRedigeeriKleebiÜksus);
            cRedigeeriKleebiÜksus.Click += new EventHandler(this.RedigeeriKleebiÜksus_Click);
            ToolStripMenuItem cRedigeeriKustutaÜksus = new ToolStripMenuItem("K&ustuta");
            cRedigeeriMenüü.DropDownItems.Add(cRedigeeriKustutaÜksus);
            cRedigeeriKustutaÜksus.Click += new EventHandler(this.RedigeeriKustutaÜksus_Click);
            cRedigeeriMenüü.DropDownItems.Add(new ToolStripSeparator());
            ToolStripMenuItem cRedigeeriValiKõikÜksus = new ToolStripMenuItem("&Vali kõik");
            cRedigeeriMenüü.DropDownItems.Add(cRedigeeriValiKõikÜksus);
            cRedigeeriValiKõikÜksus.Click += new EventHandler(this.RedigeeriValiKõikÜksus_Click);
            cRedigeeriMenüü.DropDownItems.Add(new ToolStripSeparator());
            ToolStripMenuItem cRedigeeriOtsiÜksus = new ToolStripMenuItem("&Otsi");
            cRedigeeriMenüü.DropDownItems.Add(cRedigeeriOtsiÜksus);
            cRedigeeriOtsiÜksus.Click += new EventHandler(this.RedigeeriOtsiÜksus_Click);
            ToolStripMenuItem cRedigeeriAsendaÜksus = new ToolStripMenuItem("&Asenda");
            cRedigeeriMenüü.DropDownItems.Add(cRedigeeriAsendaÜksus);
            cRedigeeriAsendaÜksus.Click += new EventHandler(this.RedigeeriAsendaÜksus_Click);
            m_cMenüüRiba.Items.Add(cRedigeeriMenüü);

            // The only item, index 0, is enabled and disabled with the document state.
            ToolStripMenuItem cLisaMenüü = new ToolStripMenuItem("&Lisa");
            cLisaMenüü.Name = "Lisa";
            ToolStripMenuItem cLisaPiltÜksus = new ToolStripMenuItem("&Pilt...");
            cLisaMenüü.DropDownItems.Add(cLisaPiltÜksus);
            cLisaPiltÜksus.Click += new EventHandler(this.LisaPiltÜksus_Click);
            m_cMenüüRiba.Items.Add(cLisaMenüü);

            // Vorminda item indices: Font 0, Lõik 1, separator 2, Pilt 3. Pilt is also switched by
            // the bVormindaPilt flag in SätiRibad.
            ToolStripMenuItem cVormindaMenüü = new ToolStripMenuItem("&Vorminda");
            cVormindaMenüü.Name = "Vorminda";
            ToolStripMenuItem cVormindaFontÜksus = new ToolStripMenuItem("&Font...");
            cVormindaMenüü.DropDownItems.Add(cVormindaFontÜksus);
            cVormindaFontÜksus.Click += new EventHandler(this.VormindaFontÜksus_Click);
            ToolStripMenuItem cVormindaLõikÜksus = new ToolStripMenuItem("&Lõik...");
            cVormindaMenüü.DropDownItems.Add(cVormindaLõikÜksus);
            cVormindaLõikÜksus.Click += new EventHandler(this.VormindaLõikÜksus_Click);
            cVormindaMenüü.DropDownItems.Add(new ToolStripSeparator());
            ToolStripMenuItem cVormindaPiltÜksus = new ToolStripMenuItem("&Pilt...");
            cVormindaMenüü.DropDownItems.Add(cVormindaPiltÜksus);
            cVormindaPiltÜksus.Click += new EventHandler(this.VormindaPiltÜksus_Click);
            m_cMenüüRiba.Items.Add(cVormindaMenüü);

            // Name "Vaade" differs from the "Vaa&de" text, which places the access key on d.
            ToolStripMenuItem cVaadeMenüü = new ToolStripMenuItem("Vaa&de");
            cVaadeMenüü.Name = "Vaade";
            ToolStripMenuItem cVaadeSuumÜksus = new ToolStripMenuItem("&Suumi...");
            cVaadeMenüü.DropDownItems.Add(cVaadeSuumÜksus);
            cVaadeSuumÜksus.Click += new EventHandler(this.VaadeSuumÜksus_Click);
            m_cMenüüRiba.Items.Add(cVaadeMenüü);
            
            // The Abi item stays enabled with or without a document.
            ToolStripMenuItem cAbiMenüü = new ToolStripMenuItem("&Abi");
            cAbiMenüü.Name = "Abi";
            ToolStripMenuItem cAbiMidagiÜksus = new ToolStripMenuItem("&Midagi...");
            cAbiMenüü.DropDownItems.Add(cAbiMidagiÜksus);
            cAbiMidagiÜksus.Click += new EventHandler(this.AbiMidagiÜksus_Click);
            m_cMenüüRiba.Items.Add(cAbiMenüü);
        }

        /// <summary>
        /// Avab valitud pildi vormindamise.
        /// </summary>
        private void VormindaPiltÜksus_Click(object sender, EventArgs e)
        {
            // Enabled only while SätiRibad passes bVormindaPilt as true.
            if (ActiveMdiChild != null)
            {
                ((Dokument)ActiveMdiChild).m_cÜmbris.VormindaPilt();
            }
        }

        /// <summary>
        /// Avab programmi "Midagi" dialoogi.
        /// </summary>
        private void AbiMidagiÜksus_Click(object sender, EventArgs e)
        {
            // Shown modally and disposed once it closes.
            MidagiDlg cMidagi = new MidagiDlg();
            cMidagi.ShowDialog();
            cMidagi.Dispose();
        }

        /// <summary>
        /// Võimaldab faili avada.
        /// </summary>
        private void Ava()
        {
            // FilterIndex is 1-based, so the dialog opens on the first filter, "*.not"; the second
            // shows all files.
            OpenFileDialog OF = new OpenFileDialog();
            OF.Title = "Ava";
            OF.Filter = "CNotepad failid|*.not|Kõik failid|*.*";
            OF.FilterIndex = 1;
            if (OF.ShowDialog() == DialogResult.OK)
            {
                // The window is shown before AvaFailist loads the file; the caption is then taken
                // from m_strTiitel. Unlike a new empty window, Dock is not set here.
                Dokument Uus = new Dokument(this);
                Uus.MdiParent = this;
                Uus.Show();
                Uus.m_cÜmbris.AvaFailist(OF.FileName);
                Uus.Text = Uus.m_cÜmbris.m_strTiitel;
            }
            // The dialog is disposed whether or not a file was chosen.
            OF.Dispose();
        }

        /// <summary>
        /// Võimaldab programmi sulgeda.
        /// </summary>
        private void FailVäljuÜksus_Click(object sender, EventArgs e)
        {
            // Closing the main window also closes its MDI child windows.
            Close();
        }

        /// <summary>
        /// Võimaldab faili printida.
        /// </summary>
        private void FailPrindiÜksus_Click(object sender, EventArgs e)
        {
            Prindi();
        }

        /// <summary>
        /// Näitab prindi eelvaadet.
        /// </summary>
        private void FailPrindiEelvaadeÜksus_Click(object sender, EventArgs e)
        {
            PrindiEelvaade();
        }

        /// <summary>
        /// Avab lehekülje häälestuse akna.
        /// </summary>
        private void FailLeheküljeHäälestusÜksus_Click(object sender, EventArgs e)
        {
            // The dialog gets m_PD's own settings objects, so margins and paper accepted with OK
            // are what the next print or preview computes its page size from.
            PageSetupDialog dlg = new PageSetupDialog();
            dlg.PageSettings = m_PD.DefaultPageSettings;
            dlg.PrinterSettings = m_PD.PrinterSettings;
            dlg.ShowNetwork = false;
            // Lets margins be shown in metric units where the system uses them.
            dlg.EnableMetric = true;
            dlg.ShowDialog();
        }

        /// <summary>
        /// Võimaldab fail uue nimega salvestada.
        /// </summary>
        private void FailSalvestaNimegaÜksus_Click(object sender, EventArgs e)
        {
            // Save As and Save both work on the active document's m_cÜmbris; the file dialog, if
            // any, is up to that object.
            if (ActiveMdiChild != null)
            {
                ((Dokument)ActiveMdiChild).m_cÜmbris.SalvestaNimega();
            }
        }

        /// <summary>
        /// Võimaldab fail salvestada.
        /// </summary>
        private void FailSalvestaÜksus_Click(object sender, EventArgs e)
        {
            if (ActiveMdiChild != null)
            {
                ((Dokument)ActiveMdiChild).m_cÜmbris.Salvesta();
            }
        }

        /// <summary>
        /// Võimaldab dokumentiakna sulgeda.
        /// </summary>
        private void FailSulgeÜksus_Click(object sender, EventArgs e)
        {
            // Closing a child raises MdiChildActivate, which switches the bars off if no window is
            // left.
            if (ActiveMdiChild != null)
            {
                ((Dokument)ActiveMdiChild).Close();
            }
        }

        /// <summary>
        /// Võimaldab faili avada.
        /// </summary>
        private void FailAvaÜksus_Click(object sender, EventArgs e)
        {
            Ava();
        }

        /// <summary>
        /// Avab teksti asendamise.
        /// </summary>
        private void RedigeeriAsendaÜksus_Click(object sender, EventArgs e)
        {
            // Search and replace both act on the active document only.
            if (ActiveMdiChild != null)
            {
                ((Dokument)ActiveMdiChild).m_cÜmbris.Asenda();
            }
        }

        /// <summary>
        /// Avab teksti otsingu.
        /// </summary>
        private void RedigeeriOtsiÜksus_Click(object sender, EventArgs e)
        {
            if (ActiveMdiChild != null)
            {
                ((Dokument)ActiveMdiChild).m_cÜmbris.Otsi();
            }
        }

        /// <summary>
        /// Avab dokumendi suumimise.
        /// </summary>
        private void VaadeSuumÜksus_Click(object sender, EventArgs e)
        {
            // The zoom is handled by the active document.
            if (ActiveMdiChild != null)
            {
                ((Dokument)ActiveMdiChild).m_cÜmbris.VaadeSuumi();
            }
        }

        /// <summary>
        /// Avab Paragraafivorminduse akna.
        /// </summary>
        private void VormindaLõikÜksus_Click(object sender, EventArgs e)
        {
            if (ActiveMdiChild != null)
            {
                ((Dokument)ActiveMdiChild).m_cÜmbris.VormindaParagraaf();
            }
        }

        /// <summary>
        /// Avab Font akna.
        /// </summary>
        private void VormindaFontÜksus_Click(object sender, EventArgs e)
        {
            if (ActiveMdiChild != null)
            {
                ((Dokument)ActiveMdiChild).m_cÜmbris.VormindaKiri();
            }
        }

        /// <summary>
        /// Võimaldab lisada pildi.
        /// </summary>
        private void LisaPiltÜksus_Click(object sender, EventArgs e)
        {
            if (ActiveMdiChild != null)
            {
                ((Dokument)ActiveMdiChild).m_cÜmbris.LisaPilt();
            }
        }

        /// <summary>
        /// Võimaldab märkida kõik.
        /// </summary>
        private void RedigeeriValiKõikÜksus_Click(object sender, EventArgs e)
        {
            // Select all, delete, paste, copy and cut below each forward one call to the active
            // document.
            if (ActiveMdiChild != null)
            {
                ((Dokument)ActiveMdiChild).m_cÜmbris.ValiKõik();
            }
        }

        /// <summary>
        /// Võimaldab midagi kustutada.
        /// </summary>
        private void RedigeeriKustutaÜksus_Click(object sender, EventArgs e)
        {
            if (ActiveMdiChild != null)
            {
                ((Dokument)ActiveMdiChild).m_cÜmbris.Kustuta();
            }
        }

        /// <summary>
        /// Võimaldab midagi kleepida.
        /// </summary>
        private void RedigeeriKleebiÜksus_Click(object sender, EventArgs e)
        {
            if (ActiveMdiChild != null)
            {
                ((Dokument)ActiveMdiChild).m_cÜmbris.KleebiLõikelauast();
            }
        }

        /// <summary>
        /// Võimaldab midagi kopeerida.
        /// </summary>
        private void RedigeeriKopeeriÜksus_Click(object sender, EventArgs e)
        {
            if (ActiveMdiChild != null)
            {
                ((Dokument)ActiveMdiChild).m_cÜmbris.KopeeriLõikelauda();
            }
        }

        /// <summary>
        /// Võimaldab midagi lõigata.
        /// </summary>
        private void RedigeeriLõikaÜksus_Click(object sender, EventArgs e)
        {
            if (ActiveMdiChild != null)
            {
                ((Dokument)ActiveMdiChild).m_cÜmbris.LõikelaudLõika();
            }
        }

        /// <summary>
        /// Võimaldab tegevust uuesti teha.
        /// </summary>
        private void RedigeeriTeeUuestiÜksus_Click(object sender, EventArgs e)
        {
            if (ActiveMdiChild != null)
            {
                ((Dokument)ActiveMdiChild).m_cÜmbris.UuestiTegema();
            }
        }

        /// <summary>
        /// Võimaldab tegevust tagasi võtta.
        /// </summary>
        private void RedigeeriVõtaTagasiÜksus_Click(object sender, EventArgs e)
        {
            if (ActiveMdiChild != null)
            {
                ((Dokument)ActiveMdiChild).m_cÜmbris.TagasiVõtma();
            }
        }

        /// <summary>
        /// Võimaldab uut failiakent avada.
        /// </summary>
        private void FailUusÜksus_Click(object sender, EventArgs e)
        {
            // Same as the new-document toolbar button.
            Dokument Uus = new Dokument(this);
            Uus.MdiParent = this;
            Uus.Dock = DockStyle.Fill;
            Uus.Show();
        }

        /// <summary>
        /// Prindib faili windowsi printidialoogi kaudu välja.
        /// </summary>
        private void Prindi()
        {
            // The document is laid out twice: once so the dialog can offer the right page count,
            // and again after OK for the printer and paper the user chose.
            if (ActiveMdiChild != null)
            {
                PrintDialog cPrintDlg = new PrintDialog();
                cPrintDlg.Document = m_PD;
                // This lets the user enter a page range; M_PD_PrintPage then sees
                // PrintRange.SomePages and reads FromPage and ToPage.
                cPrintDlg.AllowSomePages = true;
                DialogResult cDialogResult;

                #region Esminevastus

                // Printeri resolutsioon
                float fPrinteriResolutsioon = m_PD.PrinterSettings.DefaultPageSettings.PrinterResolution.X;
                // Tekitame Graphicsi ajutisest Bitmapist, et saada ekraani resolutsioon
                Bitmap cBitMap = new Bitmap(1, 1);
                // A 1 by 1 bitmap is enough to get a Graphics whose DpiX gives the resolution to
                // compare against.
                Graphics cGraphics = Graphics.FromImage(cBitMap);
                // Näitab horisontaalset pikslitihedust sellel Graphicsel
                float fEkraaniResolutsioon = cGraphics.DpiX;
                // Hävitab Graphicsi
                cGraphics.Dispose();
                cBitMap.Dispose();
                // Arvutab printeri ja ekraani resolutsiooni suhte
                float fPrintimisteKordaja;
                // The larger value is divided by the smaller one, so the factor is always at least
                // 1. For example, 600 over 96 gives 6.25, and 72 against 96 gives 96 / 72 ≈ 1.33.
                if (fPrinteriResolutsioon > fEkraaniResolutsioon)
                    fPrintimisteKordaja = fPrinteriResolutsioon / fEkraaniResolutsioon;
                else
                    fPrintimisteKordaja = fEkraaniResolutsioon / fPrinteriResolutsioon;
                // Leiab baasmõõdud leheküljele printeriga
                int nLeheküljeLaius = (int)((PrinditavAla(m_PD.DefaultPageSettings).Width - (m_PD.DefaultPageSettings.Margins.Left + m_PD.DefaultPageSettings.Margins.Right + 2 * m_PD.DefaultPageSettings.HardMarginX)) * fPrintimisteKordaja);
                // The height is computed the same way from the top and bottom margins and twice
                // the vertical hard margin.
                int nLeheküljeKõrgus = (int)((PrinditavAla(m_PD.DefaultPageSettings).Height - (m_PD.DefaultPageSettings.Margins.Top + m_PD.DefaultPageSettings.Margins.Bottom + 2 * m_PD.DefaultPageSettings.HardMarginY)) * fPrintimisteKordaja);
                // The factor as a whole percentage, truncated: 6.25 gives 625, and 1.333 gives
                // 133.
                int nPrindisuurus = (int)(fPrintimisteKordaja * 100);
                // Lisab dokumendi paragraafid printklassile
                m_PRINT.TeeKoopia(((Dokument)ActiveMdiChild).m_cÜmbris.m_arrPARAGRAAF, nPrindisuurus);
                // Joondab paragraafid
                m_PRINT.JoondaParagraafid(nLeheküljeLaius);
                // Arvutab lehekülgede alad
                m_PRINT.ArvutaAlad(nLeheküljeKõrgus);
                // Lisab printklassile suurendusteguri
                m_PRINT.m_fSuum = fPrintimisteKordaja;
                // Määrab printdialoogis lehekülgede ulatuse
                cPrintDlg.PrinterSettings.MinimumPage = 1;
                // Setting Document ties the dialog's PrinterSettings to m_PD's, so this range and
                // the FromPage and ToPage the user picks are what M_PD_PrintPage reads later. For
                // example, 4 laid-out pages allow 1 to 4.
                cPrintDlg.PrinterSettings.MaximumPage = m_PRINT.m_arrLEHEALA.Count;
                // The range starts at page 1 to 1; it only matters if the user switches to
                // printing selected pages.
                cPrintDlg.PrinterSettings.FromPage = 1;
                cPrintDlg.PrinterSettings.ToPage = 1;
                // Avab printimisvormi, et selles kasutaja saaks määrata leheküljed, mida ta tahab printida
                cDialogResult = cPrintDlg.ShowDialog();
                // Anything but OK leaves the first layout in m_PRINT and prints nothing.
                if (cDialogResult == DialogResult.OK)
                {
                    #endregion

                    #region Põhivastus

                    // Printeri resolutsioon
                    float fPrinteriResolutsioon2 = m_PD.PrinterSettings.DefaultPageSettings.PrinterResolution.X;
                    // Tekitame Graphicsi ajutisest Bitmapist, et saada ekraani resolutsioon
                    Bitmap cBitMap2 = new Bitmap(1, 1);
                    // The resolution and page size are read again because the dialog may have
                    // changed the printer or paper behind m_PD.
                    Graphics cGraphics2 = Graphics.FromImage(cBitMap2);
                    // Näitab horisontaalset pikslitihedust sellel Graphicsel
                    float fEkraaniResolutsioon2 = cGraphics2.DpiX;
                    // Hävitab Graphicsi
                    cGraphics2.Dispose();
                    cBitMap2.Dispose();
                    // Arvutab printeri ja ekraani resolutsiooni suhte
                    float fPrintimisteKordaja2;
                    if (fPrinteriResolutsioon2 > fEkraaniResolutsioon2)
                        fPrintimisteKordaja2 = fPrinteriResolutsioon2 / fEkraaniResolutsioon2;
                    else
                        fPrintimisteKordaja2 = fEkraaniResolutsioon2 / fPrinteriResolutsioon2;
                    // Leiab baasmõõdud leheküljele printeriga
                    int nLeheküljeLaius2 = (int)((PrinditavAla(m_PD.DefaultPageSettings).Width - (m_PD.DefaultPageSettings.Margins.Left + m_PD.DefaultPageSettings.Margins.Right + 2 * m_PD.DefaultPageSettings.HardMarginX)) * fPrintimisteKordaja2);
                    int nLeheküljeKõrgus2 = (int)((PrinditavAla(m_PD.DefaultPageSettings).Height - (m_PD.DefaultPageSettings.Margins.Top + m_PD.DefaultPageSettings.Margins.Bottom + 2 * m_PD.DefaultPageSettings.HardMarginY)) * fPrintimisteKordaja2);
                    // The new percentage and page sizes replace the ones from the first pass, so
                    // Joonista draws the layout for the chosen printer.
                    int nPrindisuurus2 = (int)(fPrintimisteKordaja2 * 100);
                    // Lisab dokumendi paragraafid printklassile
                    m_PRINT.TeeKoopia(((Dokument)ActiveMdiChild).m_cÜmbris.m_arrPARAGRAAF, nPrindisuurus2);
                    // Joondab paragraafid
                    m_PRINT.JoondaParagraafid(nLeheküljeLaius2);
                    // Arvutab lehekülgede alad
                    m_PRINT.ArvutaAlad(nLeheküljeKõrgus2);
                    // Lisab printklassile suurendusteguri
                    m_PRINT.m_fSuum = fPrintimisteKordaja2;
                    // Määrab printdialoogis lehekülgede ulatuse
                    cPrintDlg.PrinterSettings.MinimumPage = 1;
                    // Refreshes the page limit from the new layout; the FromPage and ToPage the
                    // user entered are left as they are.
                    cPrintDlg.PrinterSettings.MaximumPage = m_PRINT.m_arrLEHEALA.Count;
                    // Prindib dokumendi
                    // To the printer: a preview leaves its own controller on m_PD (Mono).
                    m_PD.PrintController = new StandardPrintController();
                    // Raises BeginPrint, which resets the page counter, and then PrintPage once
                    // per page until HasMorePages is false.
                    m_PD.Print();

                    #endregion
                }
            }
        }

        /// <summary>
        /// Kuvab prindi eelvaate.
        /// </summary>
        private void PrindiEelvaade()
        {
            // Uses the same single layout pass as the first stage of Prindi, but there is no
            // dialog whose choices could change it.
            if (ActiveMdiChild != null)
            {
                PrintPreviewDialog cPrintDlg = new PrintPreviewDialog();
                // The preview renders through m_PD, so it runs the same BeginPrint and PrintPage
                // handlers as a real print.
                cPrintDlg.Document = m_PD;

                // Printeri resolutsioon
                float fPrinteriResolutsioon = m_PD.PrinterSettings.DefaultPageSettings.PrinterResolution.X;
                // Tekitame Graphicsi ajutisest Bitmapist, et saada ekraani resolutsioon
                Bitmap cBitMap = new Bitmap(1, 1);
                Graphics cGraphics = Graphics.FromImage(cBitMap);
                // Näitab horisontaalset pikslitihedust sellel Graphicsel
                float fEkraaniResolutsioon = cGraphics.DpiX;
                // Hävitab Graphicsi
                cGraphics.Dispose();
                cBitMap.Dispose();
                // Arvutab printeri ja ekraani resolutsiooni suhte
                float fPrintimisteKordaja;
                if (fPrinteriResolutsioon > fEkraaniResolutsioon)
                    fPrintimisteKordaja = fPrinteriResolutsioon / fEkraaniResolutsioon;
                else
                    fPrintimisteKordaja = fEkraaniResolutsioon / fPrinteriResolutsioon;
                // Leiab baasmõõdud leheküljele printeriga
                int nLeheküljeLaius = (int)((PrinditavAla(m_PD.DefaultPageSettings).Width - (m_PD.DefaultPageSettings.Margins.Left + m_PD.DefaultPageSettings.Margins.Right + 2 * m_PD.DefaultPageSettings.HardMarginX)) * fPrintimisteKordaja);
                int nLeheküljeKõrgus = (int)((PrinditavAla(m_PD.DefaultPageSettings).Height - (m_PD.DefaultPageSettings.Margins.Top + m_PD.DefaultPageSettings.Margins.Bottom + 2 * m_PD.DefaultPageSettings.HardMarginY)) * fPrintimisteKordaja);
                // Worked the same way as in Prindi: with a factor of 6.25, the print size handed
                // to TeeKoopia is 625.
                int nPrindisuurus = (int)(fPrintimisteKordaja * 100);
                // Lisab dokumendi paragraafid printklassile
                m_PRINT.TeeKoopia(((Dokument)ActiveMdiChild).m_cÜmbris.m_arrPARAGRAAF, nPrindisuurus);
                // Joondab paragraafid
                m_PRINT.JoondaParagraafid(nLeheküljeLaius);
                // Arvutab lehekülgede alad
                m_PRINT.ArvutaAlad(nLeheküljeKõrgus);
                // Lisab printklassile suurendusteguri
                m_PRINT.m_fSuum = fPrintimisteKordaja;
                // Avab printide eelvaate
                // Mono's preview renders through a preview controller left on m_PD, if any: each
                // preview starts from a printing one, which it replaces with its own.
                m_PD.PrintController = new StandardPrintController();
                // The preview pages are produced while the dialog opens; the dialog is disposed
                // once the user closes it.
                cPrintDlg.ShowDialog();
                cPrintDlg.Dispose();
            }
        }

        /// <summary>
        /// The page's printable area, or the paper where the printer reports none (Mono's 0x0).
        /// </summary>
        private static RectangleF PrinditavAla(PageSettings cLeht)
        {
            // Both sides must be positive; a 0 by 0 area from the printer means no printable area
            // was reported.
            if (cLeht.PrintableArea.Width > 0 && cLeht.PrintableArea.Height > 0)
            {
                return cLeht.PrintableArea;
            }
            // Falls back to the full paper size at (0, 0), also in hundredths of an inch. For
            // example, a 0 by 0 area on A4 paper becomes 827 by 1169.
            return new RectangleF(0, 0, cLeht.PaperSize.Width, cLeht.PaperSize.Height);
        }

        /// <summary>
        /// Kontrollib, kas mõni dokumendiaken on aktiivne, ja sätib selle järgi ribad.
        /// </summary>
        private void Raam_MdiChildActivate(object sender, EventArgs e)
        {
            // This event fires both when a child window becomes active and when the last one
            // closes. In the second case ActiveMdiChild is null, so the bars go back to their
            // no-document state.
            if (ActiveMdiChild != null)
            {
                DokumentAktiivne();
            }
            else
            {
                DokumentMitteAktiivne();
            }
        }

        /// <summary>
        /// Teisendab pildi base64 stringiks.
        /// </summary>
        public string KujutisBase64(Image im, ImageFormat format)
        {
            // The image is written to memory in the given format, and the bytes of that encoding
            // are turned into Base64. Every 3 bytes become 4 characters, so a 300-byte PNG gives
            // 400 characters. The using block disposes the stream after the string is built.
            using (MemoryStream imagestream = new MemoryStream())
            {
                im.Save(imagestream, format);
                return Convert.ToBase64String(imagestream.ToArray());
            }
        }

        /// <summary>
        /// Disposes the components container, when one exists, before the base Form cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets up the form itself: a font-based auto-scale base of 6 by 13, a client size of 884
        /// by 661, the icon from the form's resources, MDI container mode, and the Load and
        /// MdiChildActivate hooks on which the rest of the window depends.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(Raam));
            SuspendLayout();
            //
            // Raam
            //
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(884, 661);
            Icon = ((Icon)(resources.GetObject("$this.Icon")));
            IsMdiContainer = true;
            Name = "Raam";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "CNotepad";
            Load += new EventHandler(this.Raam_Load);
            MdiChildActivate += new EventHandler(this.Raam_MdiChildActivate);
            ResumeLayout(false);
        }
    }
}
