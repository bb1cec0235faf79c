/*
 * Edits and displays a formatted document kept as paragraphs of elements (characters, tabs, enters
 * and pictures), which are laid out into rows, drawn into a back-buffer bitmap through GDI, and
 * changed from the keyboard, the mouse, the clipboard, find and replace, and formatting commands.
 * Every position is one global index over the elements of all paragraphs in order. m_nKursor and
 * m_nShiftKursor are the two ends of the selection, and most methods walk the paragraphs or rows,
 * counting elements, to map that index back to an element. An edit changes m_arrPARAGRAAF, lays
 * out the touched paragraphs again through ReastaRead or ReastaElemendid, and then calls
 * Värskenda, which sizes the scroll bars, scrolls the cursor into view, redraws, and updates the
 * frame's toolbars. Edits are bracketed by KoopiaMiinus and KoopiaPluss snapshots for undo and
 * redo, and a timer groups keystrokes into typing bursts. Documents are written to and read from a
 * text file of control-character records.
 */
using CNotepad.dialoog;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
namespace CNotepad.tekst
{
    /// <summary>
    /// A control that hosts the view and two scroll bars and owns the whole document model, the
    /// layout rows, the undo history and the file state. Keyboard input is handled on this control
    /// itself. The mouse entry points HiirAlla, HiirLiiguta and HiirTopeltAlla are public and take
    /// points in the view's coordinates, because TooKursorPunktist offsets rows only by the scroll
    /// bar values.
    /// </summary>
    public class TekstiboksÜmbris : Control
    {
        /// <summary>
        /// The child control whose client area shows the document. Its client width is the layout
        /// width passed to ReastaRead, and its client height bounds PageUp, PageDown and the scroll
        /// ranges.
        /// </summary>
        public TekstiboksVaade m_cVaade;
        /// <summary>
        /// Its Value is subtracted from every row's X when drawing and when hit testing. Värskenda
        /// sets its Maximum from the widest element.
        /// </summary>
        public HScrollBar m_cHoriKerimisriba;
        /// <summary>
        /// Its Value is subtracted from every row's top when drawing and when hit testing.
        /// Värskenda sets its Maximum from the summed row heights.
        /// </summary>
        public VScrollBar m_cVertKerimisriba;
        /// <summary>
        /// The caret as a global element index, kept from 0 to TooMaksKursor() - 1. The caret is
        /// drawn at the left edge of the element with this index, so it sits before that element.
        /// </summary>
        public int m_nKursor;
        /// <summary>
        /// The anchor end of the selection. When it equals m_nKursor there is no selection.
        /// Värskenda resets it to the cursor unless Shift is held or the caller asks to keep it.
        /// </summary>
        private int m_nShiftKursor;
        /// <summary>
        /// Toggled by the Insert key. While true, LisaMärk overwrites a plain character at the
        /// cursor instead of inserting before it.
        /// </summary>
        private bool m_bInsertSees;
        /// <summary>
        /// The document model. The order of paragraphs, and of elements within each, defines the
        /// global index that the cursor, the selection, the clipboard and find all use. The edits
        /// here keep an ELENTER as each paragraph's last element.
        /// </summary>
        public List<PARAGRAAF> m_arrPARAGRAAF;
        /// <summary>
        /// The laid-out rows, grouped by paragraph in paragraph order. Each row points back to its
        /// paragraph and lists the elements placed on it. Drawing, hit testing, Home, End and the
        /// vertical moves read this list, and edits insert or remove rows when paragraphs are split
        /// or joined.
        /// </summary>
        private List<RIDA> m_arrRIDA;
        /// <summary>
        /// The zoom as a percentage, starting at 100. It is passed to every ArvutaSuurus call and
        /// to KIRI.TooKiri, so changing it means remeasuring, as Suumi does.
        /// </summary>
        private int m_nSuum;
        /// <summary>
        /// True while a typing burst is open, that is, after its before snapshot is pushed and
        /// before its after snapshot.
        /// </summary>
        private bool m_bKirjuta;
        /// <summary>
        /// The time of the last keystroke in the open burst. m_tAegur_Tick compares the current
        /// time against it.
        /// </summary>
        private DateTime m_dtKirjutamine;
        private Timer m_tAegur;
        /// <summary>
        /// The path last loaded or saved. The empty string makes Salvesta() ask for a name, and
        /// AvaFailist sets it back to empty when the file's header does not match.
        /// </summary>
        private string m_strFailinimi;
        /// <summary>
        /// Set to false by any Värskenda call that passes bMuutus, and by redo. Set to true only
        /// after a save completes. Sulge checks it.
        /// </summary>
        private bool m_bSalvestatud;
        /// <summary>
        /// The title shown as the document window's Text, taken from the file path after its last
        /// backslash.
        /// </summary>
        public string m_strTiitel;
        /// <summary>
        /// The before snapshots. Undo restores the last one. This list and m_arrTAGASIVÕTMApluss
        /// are read as pairs by matching position.
        /// </summary>
        private List<KOOPIA> m_arrTAGASIVÕTMAmiinus;
        /// <summary>
        /// The after snapshots, paired by position with m_arrTAGASIVÕTMAmiinus.
        /// </summary>
        private List<KOOPIA> m_arrTAGASIVÕTMApluss;
        /// <summary>
        /// The before snapshots of undone edits, filled by TagasiVõtma and emptied by KoopiaMiinus
        /// when a new edit starts.
        /// </summary>
        private List<KOOPIA> m_arrUUESTITEGEMAmiinus;
        /// <summary>
        /// The after snapshots of undone edits. Redo restores the last one.
        /// </summary>
        private List<KOOPIA> m_arrUUESTITEGEMApluss;
        /// <summary>
        /// The largest number of entries kept in each undo or redo list. The oldest entry is
        /// dropped when a list is full.
        /// </summary>
        private int m_nMaksKoopia;
        /// <summary>
        /// The back buffer. Joonista paints into it through m_gGraafika, and Värskenda copies it
        /// onto the view in one DrawImage, so the view does not show a half-drawn frame.
        /// </summary>
        private Bitmap m_bmGraafika;
        private Graphics m_gGraafika;
        /// <summary>
        /// The find and replace dialogs are created once with a reference to this box, then shown
        /// and hidden by Otsi and Asenda.
        /// </summary>
        private OtsiDlg m_cOtsiDlg;
        private AsendaDlg m_cAsendaDlg;
        /// <summary>
        /// The owning document window. Through its m_cRaam this box reaches the frame's toolbars,
        /// progress bar and status label.
        /// </summary>
        private Dokument m_cDokument;
        /// <summary>
        /// The child controls are added, and LooEnter builds the one-enter document, before the
        /// Layout and Resize handlers are attached. The first layout therefore already finds one
        /// paragraph and one row.
        /// </summary>
        public TekstiboksÜmbris(Dokument cDokument)
        {
            m_cDokument = cDokument;
            m_cVaade = new TekstiboksVaade();
            m_cHoriKerimisriba = new HScrollBar();
            m_cVertKerimisriba = new VScrollBar();
            Controls.Add(m_cVaade);
            Controls.Add(m_cHoriKerimisriba);
            Controls.Add(m_cVertKerimisriba);
            // A 1x1 placeholder keeps m_gGraafika valid before Küljenda first sizes the buffer to
            // the view. Küljenda disposes both objects before replacing them.
            m_bmGraafika = new Bitmap(1, 1);
            m_gGraafika = Graphics.FromImage(m_bmGraafika);
            m_cOtsiDlg = new OtsiDlg(this);
            m_cAsendaDlg = new AsendaDlg(this);
            m_nKursor = 0;
            m_nShiftKursor = 0;
            m_bInsertSees = false;
            m_arrPARAGRAAF = new List<PARAGRAAF>();
            m_arrRIDA = new List<RIDA>();
            m_nSuum = 100;
            m_bKirjuta = false;
            // The timestamp only matters once m_bKirjuta is set, and AlustaKirjutamist sets both
            // together.
            m_dtKirjutamine = DateTime.Now;
            m_strFailinimi = "";
            m_bSalvestatud = true;
            m_strTiitel = "Dokument";
            m_arrTAGASIVÕTMAmiinus = new List<KOOPIA>();
            m_arrTAGASIVÕTMApluss = new List<KOOPIA>();
            m_arrUUESTITEGEMAmiinus = new List<KOOPIA>();
            m_arrUUESTITEGEMApluss = new List<KOOPIA>();
            // The cap applies to each of the four undo and redo lists separately.
            m_nMaksKoopia = 99;
            m_tAegur = new Timer();
            // With ticks every 500 ms and the more-than-one-second rule in m_tAegur_Tick, a typing
            // burst closes between 1 and 1.5 seconds after the last keystroke.
            m_tAegur.Interval = 500;
            m_tAegur.Start();
            // Value 100 for m_nSuum is set above, so the first ELENTER is measured at the default
            // zoom.
            LooEnter();
            m_tAegur.Tick += new EventHandler(m_tAegur_Tick);
            // Layout and Resize both call Küljenda, so the view, the bars and the back buffer
            // follow every size change.
            this.Layout += new System.Windows.Forms.LayoutEventHandler(this.TekstiboksÜmbris_Layout);
            this.Resize += new System.EventHandler(this.TekstiboksÜmbris_Resize);
            // KeyDown handles navigation and editing keys and KeyPress delivers characters. Enter
            // and Backspace reach both handlers, and LisaMärk drops their characters because they
            // are below space, so each key acts once.
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TekstiboksÜmbris_KeyPress);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TekstiboksÜmbris_KeyDown);
            this.GotFocus += new System.EventHandler(this.TekstiboksÜmbris_GotFocus);
            this.LostFocus += new System.EventHandler(this.TekstiboksÜmbris_LostFocus);
            m_cHoriKerimisriba.Scroll += new System.Windows.Forms.ScrollEventHandler(this.m_cHoriKerimisriba_Scroll);
            m_cVertKerimisriba.Scroll += new System.Windows.Forms.ScrollEventHandler(this.m_cVertKerimisriba_Scroll);
            this.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.TekstiboksÜmbris_MouseWheel);
        }
        /// <summary>
        /// A double click keeps an existing selection. With none, it selects the word around the
        /// cursor as found by TooValitudIndeksid.
        /// </summary>
        public void HiirTopeltAlla(MouseEventArgs e)
        {
            // Other buttons are ignored. A left double click collapses nothing, because both ends
            // are set explicitly below.
            if (e.Button == MouseButtons.Left)
            {
                // For a selection these are its ends. With no selection they are the word around
                // the cursor, for example 3 and 5 for "cd" in "ab cd¶".
                int n1, n2;
                TooValitudIndeksid(out n1, out n2);
                // The anchor goes to the start and the cursor to the end, so the caret is drawn
                // just after the word and Shift moves extend from there.
                m_nShiftKursor = n1;
                m_nKursor = n2;
                // Passing true for bBlokeeriKursor stops Värskenda from collapsing the anchor onto
                // the cursor, which would undo the word selection.
                Värskenda(true, true, false);
            }
        }
        /// <summary>
        /// A wheel notch moves the view 5 units, clamped to the scroll bar's Minimum and Maximum.
        /// Only the direction of Delta matters.
        /// </summary>
        private void TekstiboksÜmbris_MouseWheel(object sender, MouseEventArgs e)
        {
            // For example, with Value 3 and Minimum 0, scrolling up gives 3 - 5 < 0, so Value is
            // set to 0 instead of -2, which the ScrollBar would reject.
            if (e.Delta > 0)
            {
                if (m_cVertKerimisriba.Value - 5 >= m_cVertKerimisriba.Minimum) m_cVertKerimisriba.Value -= 5;
                else m_cVertKerimisriba.Value = m_cVertKerimisriba.Minimum;
            }
            else
            {
                // Scrolling down stops at Maximum. Värskenda sets Maximum to the content size
                // minus the view size plus LargeChange, or to 0 when the content fits.
                if (m_cVertKerimisriba.Value + 5 <= m_cVertKerimisriba.Maximum) m_cVertKerimisriba.Value += 5;
                else m_cVertKerimisriba.Value = m_cVertKerimisriba.Maximum;
            }
            // bNäitaKursor is false so the refresh does not pull the scroll position back to the
            // cursor, and bBlokeeriKursor is true so the selection survives.
            Värskenda(false, true, false);
        }
        private void m_cVertKerimisriba_Scroll(object sender, ScrollEventArgs e)
        {
            // The same flags as the wheel: the new Value is kept as the user set it and the
            // selection is left intact.
            Värskenda(false, true, false);
        }
        private void m_cHoriKerimisriba_Scroll(object sender, ScrollEventArgs e)
        {
            // Horizontal scrolling redraws with the same flags, so only the row origins shift.
            Värskenda(false, true, false);
        }
        private void TekstiboksÜmbris_LostFocus(object sender, EventArgs e)
        {
            // The caret is drawn only while Focused, and SätiRibad is called only while Focused,
            // so losing focus needs a redraw to remove the caret.
            Värskenda(false, true, false);
        }
        private void TekstiboksÜmbris_GotFocus(object sender, EventArgs e)
        {
            // Gaining focus redraws so the caret appears and the frame's toolbars reflect this box
            // again.
            Värskenda(false, true, false);
        }
        private void TekstiboksÜmbris_KeyDown(object sender, KeyEventArgs e)
        {
            // The modifier state is passed as plain flags, so KlahvAlla can also be driven without
            // a KeyEventArgs.
            KlahvAlla(e.KeyCode, e.Shift, e.Control);
        }
        private void TekstiboksÜmbris_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Each KeyPress character goes to LisaMärk, which ignores characters below space.
            LisaMärk(e.KeyChar);
        }
        private void TekstiboksÜmbris_Resize(object sender, EventArgs e)
        {
            // Resize and Layout do the same work. Either can arrive first, depending on how the
            // parent changes size.
            Küljenda();
        }
        private void TekstiboksÜmbris_Layout(object sender, LayoutEventArgs e)
        {
            Küljenda();
        }
        /// <summary>
        /// The view and the scroll bars share the client area, with the bars along the bottom and
        /// right edges.
        /// </summary>
        private void Küljenda()
        {
            // For example, with a client area of 500 by 300 and scroll bars 17 pixels thick, the
            // view gets 483 by 283, the horizontal bar 483 by 17 at Y 283, and the vertical bar 17
            // by 283 at X 483.
            Size suurus = this.ClientSize;
            int nKerimisribaSuurus = SystemInformation.HorizontalScrollBarHeight;
            int nKerimisribaLaius = SystemInformation.VerticalScrollBarWidth;
            m_cVaade.SetBounds(0, 0, suurus.Width - nKerimisribaLaius, suurus.Height - nKerimisribaSuurus);
            m_cHoriKerimisriba.SetBounds(0, suurus.Height - nKerimisribaSuurus, suurus.Width - nKerimisribaLaius, nKerimisribaSuurus);
            m_cVertKerimisriba.SetBounds(suurus.Width - nKerimisribaLaius, 0, nKerimisribaLaius, suurus.Height - nKerimisribaSuurus);
            // The back buffer is rebuilt only for a positive size, because a Bitmap of zero width
            // or height cannot be created. The old bitmap and its Graphics are disposed first so
            // resizes do not pile up GDI objects.
            if (m_cVaade.ClientSize.Width > 0 && m_cVaade.ClientSize.Height > 0)
            {
                m_bmGraafika.Dispose();
                m_bmGraafika = new Bitmap(m_cVaade.ClientSize.Width, m_cVaade.ClientSize.Height);
                m_gGraafika.Dispose();
                m_gGraafika = Graphics.FromImage(m_bmGraafika);
            }
        }
        /// <summary>
        /// The timer ticks every 500 ms and ends a typing burst once more than one second has
        /// passed since the last keystroke. The burst then becomes a single undo step.
        /// </summary>
        private void m_tAegur_Tick(object sender, EventArgs e)
        {
            // Nothing happens while no burst is open, so an idle timer costs only the flag check.
            if (m_bKirjuta)
            {
                // For example, a last keystroke at 10.0 s is checked at 10.5 s (0.5, no), 11.0 s
                // (1.0, not more than 1), and 11.5 s (1.5), where the burst closes.
                if ((DateTime.Now - m_dtKirjutamine).TotalSeconds > 1)
                {
                    // The after snapshot is pushed before the flag is cleared. LõpetaKirjutamine
                    // does the same in the opposite order, which is equivalent because neither
                    // step reads the flag.
                    KoopiaPluss("Kirjutamine");
                    m_bKirjuta = false;
                }
            }
        }
        /// <summary>
        /// Typing is grouped: the before snapshot is taken only on the first keystroke of a burst.
        /// Later keystrokes only move the timestamp that the timer compares against.
        /// </summary>
        private void AlustaKirjutamist()
        {
            // Only the first keystroke of a burst pushes a before snapshot. Its KoopiaMiinus also
            // clears the redo lists, so typing ends any pending redo.
            if (!m_bKirjuta)
            {
                KoopiaMiinus("Kirjutamine");
                m_bKirjuta = true;
            }
            // Every keystroke, including the first, moves the timestamp, so the burst stays open
            // while keys keep arriving within a second of each other.
            m_dtKirjutamine = DateTime.Now;
        }
        /// <summary>
        /// This is called before undo, redo and any new snapshot so that a burst still in progress
        /// is closed with its after snapshot first.
        /// </summary>
        private void LõpetaKirjutamine()
        {
            // With no open burst this does nothing, so it can be called before every snapshot
            // without creating empty undo steps.
            if (m_bKirjuta)
            {
                m_bKirjuta = false;
                KoopiaPluss("Kirjutamine");
            }
        }
        /// <summary>
        /// A document is never empty: it starts as one paragraph holding one ELENTER, with one row.
        /// Drawing reads the first element of the first row, and every edit looks up the element at
        /// the cursor for its font.
        /// </summary>
        private void LooEnter()
        {
            // The ELENTER is measured before it is placed, so the row layout below already has its
            // size.
            ELENTER cEnter = new ELENTER();
            // The enter is sized at the current zoom, which is 100 when called from the
            // constructor.
            cEnter.ArvutaSuurus(m_nSuum);
            PARAGRAAF cParagraaf = new PARAGRAAF();
            cParagraaf.m_arrELEMENT.Add(cEnter);
            m_arrPARAGRAAF.Add(cParagraaf);
            RIDA cRida = new RIDA();
            // The row and the paragraph hold the same ELENTER object, so a later remeasure of the
            // element is seen through both lists.
            cRida.m_PARAGRAAF = cParagraaf;
            cRida.m_arrELEMENT.Add(cEnter);
            m_arrRIDA.Add(cRida);
            // A width of 0 is passed because the view may not have its size yet. Later edits lay
            // out with the real client width.
            cParagraaf.ReastaRead(m_arrRIDA, 0);
        }
        /// <summary>
        /// Pushes the state after an edit: the paragraph list, the action name, and both cursor
        /// ends, so undo and redo put the selection back as well.
        /// </summary>
        private void KoopiaPluss(string strTegevus)
        {
            // Undo lists are capped at m_nMaksKoopia (99). At the cap the oldest snapshot is
            // dropped, so the before list and after list stay the same length as long as both are
            // always pushed in pairs.
            if (m_arrTAGASIVÕTMApluss.Count == m_nMaksKoopia)
            {
                // RemoveAt(0) drops the oldest after snapshot. KoopiaMiinus drops the oldest
                // before snapshot under the same rule, so the pairs stay aligned.
                m_arrTAGASIVÕTMApluss.RemoveAt(0);
            }
            m_arrTAGASIVÕTMApluss.Add(new KOOPIA(m_arrPARAGRAAF, strTegevus, m_nKursor, m_nShiftKursor));
        }
        /// <summary>
        /// Every edit is bracketed by a KoopiaMiinus snapshot before it and a KoopiaPluss snapshot
        /// after it. Undo restores the before state and redo the after state, so the two lists must
        /// always be pushed in matching pairs. A new edit starts a new branch, so the undone edits
        /// can no longer be redone.
        /// </summary>
        private void KoopiaMiinus(string strTegevus)
        {
            // Closing an open typing burst first pushes its after snapshot, so the burst's pair is
            // complete before this new before snapshot starts the next pair.
            LõpetaKirjutamine();
            // Any new edit empties both redo lists together, keeping their lengths equal.
            m_arrUUESTITEGEMAmiinus.Clear();
            m_arrUUESTITEGEMApluss.Clear();
            if (m_arrTAGASIVÕTMAmiinus.Count == m_nMaksKoopia)
            {
                m_arrTAGASIVÕTMAmiinus.RemoveAt(0);
            }
            // The before snapshot records the cursor and anchor as they were before the edit, so
            // undo restores the old selection too.
            m_arrTAGASIVÕTMAmiinus.Add(new KOOPIA(m_arrPARAGRAAF, strTegevus, m_nKursor, m_nShiftKursor));
        }
        public void HiirLiiguta(MouseEventArgs e)
        {
            // Only a left-button drag extends the selection. The anchor set by HiirAlla stays
            // because bBlokeeriKursor is true.
            if (e.Button == MouseButtons.Left)
            {
                // TooKursorPunktist returns the nearest index even when the pointer is outside
                // every element, so a drag past the text still moves the cursor.
                m_nKursor = TooKursorPunktist(e.Location);
                Värskenda(true, true, false);
            }
        }
        /// <summary>
        /// Every cursor move passes bShiftAll to Värskenda, so with Shift held the anchor stays put
        /// and the selection grows.
        /// </summary>
        private void KlahvAlla(Keys Klahv, bool bShiftAll, bool bCtrlAll)
        {
            // Keys not listed here are left to KeyPress. Ctrl is only read by Home and End.
            switch (Klahv)
            {
                case Keys.Escape:
                    {
                        // Escape collapses the selection onto the cursor. Värskenda is told not to
                        // scroll, so the view stays where it is.
                        m_nShiftKursor = m_nKursor;
                        Värskenda(false, false, false);
                        break;
                    }
                case Keys.PageUp:
                    {
                        // PageUp walks rows upward, summing heights until they exceed the view
                        // height. That row becomes the target, so the move is at most about one
                        // screen.
                        int nElemendiRida = TooValitudElemendiRida();
                        // For example, with the cursor on row 10, rows 20 pixels high and a view
                        // 100 high, the sums run 20, 40, ..., 120 at row 5, which becomes the
                        // target. If the sum never exceeds the height, the target is row 0.
                        int nUusElemendiRida = 0;
                        int nRidadeKõrgus = 0;
                        for (int r = nElemendiRida; r >= 0; r--)
                        {
                            nRidadeKõrgus += m_arrRIDA[r].m_nKõrgus;
                            nUusElemendiRida = r;
                            if (nRidadeKõrgus > m_cVaade.ClientSize.Height)
                            {
                                break;
                            }
                        }
                        // The column X comes from the element at the selection's smaller end,
                        // while the starting row comes from m_nKursor through
                        // TooValitudElemendiRida. With no selection both refer to the same
                        // element.
                        ELEMENT cElement = TooValitudElement();
                        // On the first row there is no row above, so the cursor goes to the start
                        // of the document.
                        if (nElemendiRida == 0)
                        {
                            m_nKursor = 0;
                            Värskenda(true, false, bShiftAll);
                        }
                        else
                        {
                            // The target column comes from the X of the current element. The
                            // cursor goes to the element whose span contains that X, or else the
                            // last element in the target row that starts at or before it, or the
                            // row's first element when X lies left of everything.
                            int nKursor = 0;
                            int nUusKursor = 0;
                            // All rows are walked so that nUusKursor counts every element before
                            // the target row, turning the row-local match into a global cursor
                            // index.
                            for (int r = 0; r < m_arrRIDA.Count; r++)
                            {
                                RIDA cRida = m_arrRIDA[r];
                                for (int rr = 0; rr < cRida.m_arrELEMENT.Count; rr++)
                                {
                                    if (r == nUusElemendiRida)
                                    {
                                        ELEMENT cElementRidas = cRida.m_arrELEMENT[rr];
                                        // The span test is inclusive at both ends. For example,
                                        // with elements at X 0, 10 and 20, each 10 wide, an X of
                                        // 15 matches the element at 10, and an X of exactly 10
                                        // matches the element at 0 first and stops there.
                                        if (cElement.m_ptPositsioon.X >= cElementRidas.m_ptPositsioon.X && cElement.m_ptPositsioon.X <= cElementRidas.m_ptPositsioon.X + cElementRidas.m_cSuurus.Width)
                                        {
                                            nKursor = nUusKursor;
                                            // This break leaves only the element loop. Later rows
                                            // are still walked, but they are not the target row
                                            // and change nothing.
                                            break;
                                        }
                                        else if (rr == 0 && cElement.m_ptPositsioon.X < cElementRidas.m_ptPositsioon.X)
                                        {
                                            nKursor = nUusKursor;
                                        }
                                        else if (cElement.m_ptPositsioon.X >= cElementRidas.m_ptPositsioon.X)
                                        {
                                            nKursor = nUusKursor;
                                        }
                                    }
                                    nUusKursor++;
                                }
                            }
                            m_nKursor = nKursor;
                            Värskenda(true, false, bShiftAll);
                        }
                        break;
                    }
                case Keys.PageDown:
                    {
                        // PageDown mirrors PageUp downwards. The target is the first row at which
                        // the summed heights from the cursor row exceed the view height, or the
                        // last row if they never do.
                        int nElemendiRida = TooValitudElemendiRida();
                        int nUusElemendiRida = 0;
                        int nRidadeKõrgus = 0;
                        // The cursor row's own height is counted first, so a single row taller
                        // than the view makes that row its own target.
                        for (int r = nElemendiRida; r < m_arrRIDA.Count; r++)
                        {
                            nRidadeKõrgus += m_arrRIDA[r].m_nKõrgus;
                            nUusElemendiRida = r;
                            if (nRidadeKõrgus > m_cVaade.ClientSize.Height)
                            {
                                break;
                            }
                        }
                        ELEMENT cElement = TooValitudElement();
                        // On the last row the cursor goes to the final enter, the last valid
                        // position.
                        if (nElemendiRida == m_arrRIDA.Count - 1)
                        {
                            // The last valid index is the document's final ELENTER, one less than
                            // the element count.
                            m_nKursor = TooMaksKursor() - 1;
                            Värskenda(true, false, bShiftAll);
                        }
                        else
                        {
                            // The default target is the end of the document. It is kept if the
                            // column search finds nothing in the target row.
                            int nKursor = TooMaksKursor() - 1;
                            int nUusKursor = 0;
                            // The same column search as PageUp, run over the target row below.
                            for (int r = 0; r < m_arrRIDA.Count; r++)
                            {
                                RIDA cRida = m_arrRIDA[r];
                                for (int rr = 0; rr < cRida.m_arrELEMENT.Count; rr++)
                                {
                                    if (r == nUusElemendiRida)
                                    {
                                        ELEMENT cElementRidas = cRida.m_arrELEMENT[rr];
                                        if (cElement.m_ptPositsioon.X >= cElementRidas.m_ptPositsioon.X && cElement.m_ptPositsioon.X <= cElementRidas.m_ptPositsioon.X + cElementRidas.m_cSuurus.Width)
                                        {
                                            nKursor = nUusKursor;
                                            break;
                                        }
                                        else if (rr == 0 && cElement.m_ptPositsioon.X < cElementRidas.m_ptPositsioon.X)
                                        {
                                            nKursor = nUusKursor;
                                        }
                                        else if (cElement.m_ptPositsioon.X >= cElementRidas.m_ptPositsioon.X)
                                        {
                                            nKursor = nUusKursor;
                                        }
                                    }
                                    nUusKursor++;
                                }
                            }
                            m_nKursor = nKursor;
                            Värskenda(true, false, bShiftAll);
                        }
                        break;
                    }
                case Keys.Up:
                    {
                        // The element is read before the row so that the column comes from the
                        // current position, before m_nKursor changes.
                        ELEMENT cElement = TooValitudElement();
                        int nElemendiRida = TooValitudElemendiRida();
                        // On the first row Up goes to the start of the document rather than
                        // staying put.
                        if (nElemendiRida == 0)
                        {
                            m_nKursor = 0;
                            Värskenda(true, false, bShiftAll);
                        }
                        else
                        {
                            int nKursor = 0;
                            int nUusKursor = 0;
                            for (int r = 0; r < m_arrRIDA.Count; r++)
                            {
                                RIDA cRida = m_arrRIDA[r];
                                for (int rr = 0; rr < cRida.m_arrELEMENT.Count; rr++)
                                {
                                    // Only the row directly above is searched, while the running
                                    // index still counts every element so the result is a global
                                    // cursor index.
                                    if (r == nElemendiRida - 1)
                                    {
                                        ELEMENT cElementRidas = cRida.m_arrELEMENT[rr];
                                        if (cElement.m_ptPositsioon.X >= cElementRidas.m_ptPositsioon.X && cElement.m_ptPositsioon.X <= cElementRidas.m_ptPositsioon.X + cElementRidas.m_cSuurus.Width)
                                        {
                                            nKursor = nUusKursor;
                                            break;
                                        }
                                        else if (rr == 0 && cElement.m_ptPositsioon.X < cElementRidas.m_ptPositsioon.X)
                                        {
                                            nKursor = nUusKursor;
                                        }
                                        else if (cElement.m_ptPositsioon.X >= cElementRidas.m_ptPositsioon.X)
                                        {
                                            nKursor = nUusKursor;
                                        }
                                    }
                                    nUusKursor++;
                                }
                            }
                            m_nKursor = nKursor;
                            Värskenda(true, false, bShiftAll);
                        }
                        break;
                    }
                case Keys.Down:
                    {
                        ELEMENT cElement = TooValitudElement();
                        int nElemendiRida = TooValitudElemendiRida();
                        // On the last row Down goes to the final enter, the same end position as
                        // Ctrl+End.
                        if (nElemendiRida == m_arrRIDA.Count - 1)
                        {
                            m_nKursor = TooMaksKursor() - 1;
                            Värskenda(true, false, bShiftAll);
                        }
                        else
                        {
                            // If the row below yields no candidate, the cursor falls back to the
                            // final enter.
                            int nKursor = TooMaksKursor() - 1;
                            int nUusKursor = 0;
                            for (int r = 0; r < m_arrRIDA.Count; r++)
                            {
                                RIDA cRida = m_arrRIDA[r];
                                for (int rr = 0; rr < cRida.m_arrELEMENT.Count; rr++)
                                {
                                    // Only the row directly below is searched. nKursor starts at
                                    // the last position in case that row yields no match.
                                    if (r == nElemendiRida + 1)
                                    {
                                        ELEMENT cElementRidas = cRida.m_arrELEMENT[rr];
                                        if (cElement.m_ptPositsioon.X >= cElementRidas.m_ptPositsioon.X && cElement.m_ptPositsioon.X <= cElementRidas.m_ptPositsioon.X + cElementRidas.m_cSuurus.Width)
                                        {
                                            nKursor = nUusKursor;
                                            break;
                                        }
                                        else if (rr == 0 && cElement.m_ptPositsioon.X < cElementRidas.m_ptPositsioon.X)
                                        {
                                            nKursor = nUusKursor;
                                        }
                                        else if (cElement.m_ptPositsioon.X >= cElementRidas.m_ptPositsioon.X)
                                        {
                                            nKursor = nUusKursor;
                                        }
                                    }
                                    nUusKursor++;
                                }
                            }
                            m_nKursor = nKursor;
                            Värskenda(true, false, bShiftAll);
                        }
                        break;
                    }
                case Keys.Insert:
                    {
                        // Only the mode changes. Nothing is redrawn, since the caret is drawn the
                        // same way in both modes.
                        m_bInsertSees = !m_bInsertSees;
                        break;
                    }
                case Keys.Left:
                    {
                        // At index 0 nothing happens and Värskenda is not called, so an existing
                        // selection also stays as it is.
                        if (m_nKursor > 0)
                        {
                            m_nKursor--;
                            Värskenda(true, false, bShiftAll);
                        }
                        break;
                    }
                case Keys.Right:
                    {
                        // The cursor stops on the final enter, index TooMaksKursor() - 1, and
                        // cannot move past it.
                        if (m_nKursor < TooMaksKursor() - 1)
                        {
                            m_nKursor++;
                            Värskenda(true, false, bShiftAll);
                        }
                        break;
                    }
                case Keys.Home:
                    {
                        // Ctrl+Home goes to index 0. With Shift also held, the selection runs from
                        // the anchor to the start.
                        if (bCtrlAll)
                        {
                            m_nKursor = 0;
                            Värskenda(true, false, bShiftAll);
                        }
                        else
                        {
                            // Without Ctrl, Home finds the row holding the cursor and moves to its
                            // first element. nUus holds the global index of that row's first
                            // element.
                            int nKursor = 0;
                            // If m_nKursor matched no element, the loop ends without moving the
                            // cursor or redrawing.
                            for (int r = 0; r < m_arrRIDA.Count; r++)
                            {
                                RIDA cRida = m_arrRIDA[r];
                                int nUus = nKursor;
                                for (int rr = 0; rr < cRida.m_arrELEMENT.Count; rr++)
                                {
                                    // For example, a row starting at index 10 with 4 elements and
                                    // the cursor on 12 gives nUus 10, so the cursor moves to 10.
                                    if (nKursor == m_nKursor)
                                    {
                                        m_nKursor = nUus;
                                        Värskenda(true, false, bShiftAll);
                                        return;
                                    }
                                    nKursor++;
                                }
                            }
                        }
                        break;
                    }
                case Keys.End:
                    {
                        if (bCtrlAll)
                        {
                            // Ctrl+End goes to the final enter, the last valid position.
                            m_nKursor = TooMaksKursor() - 1;
                            Värskenda(true, false, bShiftAll);
                        }
                        else
                        {
                            // The same row search as Home. The row's first global index is kept in
                            // nUus while nKursor advances.
                            int nKursor = 0;
                            for (int r = 0; r < m_arrRIDA.Count; r++)
                            {
                                RIDA cRida = m_arrRIDA[r];
                                int nUus = nKursor;
                                for (int rr = 0; rr < cRida.m_arrELEMENT.Count; rr++)
                                {
                                    if (nKursor == m_nKursor)
                                    {
                                        // End moves to the row's last element. For example, a row
                                        // starting at index 10 with 4 elements puts the cursor at
                                        // 13.
                                        m_nKursor = nUus + (cRida.m_arrELEMENT.Count - 1);
                                        Värskenda(true, false, bShiftAll);
                                        return;
                                    }
                                    nKursor++;
                                }
                            }
                        }
                        break;
                    }
                case Keys.Enter:
                    {
                        // Enter counts as typing, so a run of keystrokes and Enters forms one undo
                        // step.
                        AlustaKirjutamist();
                        // Typing over a selection replaces it: the selection is deleted before the
                        // split, and the cursor then sits where the selection started.
                        KustutaValitudElemendid();
                        int nKursor = 0;
                        // Paragraphs are walked rather than rows because the split edits the
                        // paragraph's element list and the paragraph list.
                        for (int r = 0; r < m_arrPARAGRAAF.Count; r++)
                        {
                            PARAGRAAF cParagraaf = m_arrPARAGRAAF[r];
                            for (int rr = 0; rr < cParagraaf.m_arrELEMENT.Count; rr++)
                            {
                                if (nKursor == m_nKursor)
                                {
                                    ELEMENT cElement = cParagraaf.m_arrELEMENT[rr];
                                    // For example, paragraph "ab¶" with the cursor on 'b' (index
                                    // 1) becomes "a¶" and a new paragraph "b¶". The cursor moves
                                    // to 2, which is 'b' at the start of the new paragraph.
                                    PARAGRAAF cParalõpp = new PARAGRAAF();
                                    // The new paragraph takes the line-wrap flag and the alignment
                                    // of the one it was split from.
                                    cParalõpp.m_bMurraRida = cParagraaf.m_bMurraRida;
                                    cParalõpp.m_Joondus = cParagraaf.m_Joondus;
                                    // The paragraph is split at the cursor: elements from the
                                    // cursor on, including its old ELENTER, move to a new
                                    // paragraph. The first part gets a fresh ELENTER with the font
                                    // and highlight of the element at the cursor, so every
                                    // paragraph still ends in an enter.
                                    cParalõpp.m_arrELEMENT.AddRange(cParagraaf.m_arrELEMENT.GetRange(rr, cParagraaf.m_arrELEMENT.Count - rr));
                                    cParagraaf.m_arrELEMENT.RemoveRange(rr, cParagraaf.m_arrELEMENT.Count - rr);
                                    ELENTER cUusenter = new ELENTER();
                                    // The new enter takes its font and highlight from the element
                                    // that was at the cursor, which is now the first element of
                                    // the new paragraph.
                                    cUusenter.m_KIRI = (KIRI)cElement.m_KIRI.Clone();
                                    cUusenter.m_nEsiletõst = cElement.m_nEsiletõst;
                                    cUusenter.ArvutaSuurus(m_nSuum);
                                    cParagraaf.m_arrELEMENT.Add(cUusenter);
                                    // The new paragraph goes right after the old one, keeping
                                    // m_arrPARAGRAAF in document order, which the global index
                                    // depends on.
                                    m_arrPARAGRAAF.Insert(r + 1, cParalõpp);
                                    // The new paragraph's empty row is inserted after the last row
                                    // of the old paragraph. Rows must stay in paragraph order for
                                    // ReastaRead to lay them out in place.
                                    for (int s = m_arrRIDA.Count - 1; s >= 0; s--)
                                    {
                                        if (m_arrRIDA[s].m_PARAGRAAF == cParagraaf)
                                        {
                                            RIDA cRida = new RIDA();
                                            cRida.m_PARAGRAAF = cParalõpp;
                                            m_arrRIDA.Insert(s + 1, cRida);
                                            break;
                                        }
                                    }
                                    // Both paragraphs are laid out again at the view width. The
                                    // old one lost elements and the new one has only its empty row
                                    // so far.
                                    cParagraaf.ReastaRead(m_arrRIDA, m_cVaade.ClientSize.Width);
                                    cParalõpp.ReastaRead(m_arrRIDA, m_cVaade.ClientSize.Width);
                                    // The new ELENTER adds one element before the cursor, so the
                                    // cursor moves by one and lands on the first element of the
                                    // new paragraph.
                                    m_nKursor++;
                                    m_nShiftKursor = m_nKursor;
                                    // bMuutus true marks the document as unsaved.
                                    Värskenda(true, false, false, true);
                                    return;
                                }
                                nKursor++;
                            }
                        }
                        break;
                    }
                case Keys.Delete:
                    {
                        // Delete has the same effect as the public Kustuta, which other commands
                        // can also call.
                        Kustuta();
                        break;
                    }
                case Keys.Back:
                    {
                        // Backspace with a selection only deletes the selection. Without one, it
                        // deletes the element before the cursor, and nothing happens at position
                        // 0.
                        if (KustutaValitudElemendid() == false)
                        {
                            // For example, with the cursor at 5, element 4 is deleted and the
                            // cursor ends on 4. At the start of a paragraph the element before is
                            // the previous paragraph's ELENTER, so Backspace joins the two
                            // paragraphs.
                            if (m_nKursor > 0)
                            {
                                m_nKursor--;
                                KustutaElement(m_nKursor);
                                // All paragraphs are laid out again because KustutaElement may
                                // have removed a paragraph and its rows.
                                ReastaElemendid();
                                m_nShiftKursor = m_nKursor;
                                Värskenda(true, false, false, true);
                            }
                        }
                        break;
                    }
                case Keys.Tab:
                    {
                        // Tab gets its own undo step in LisaTab, so Tab closes any open typing
                        // burst.
                        LisaTab();
                        break;
                    }
            }
        }
        /// <summary>
        /// Delete removes the selection, or else the element at the cursor. KustutaElement refuses
        /// the document's final enter, so that call can do nothing.
        /// </summary>
        public void Kustuta()
        {
            if (KustutaValitudElemendid() == false)
            {
                // At the final enter KustutaElement returns false and nothing is removed, but the
                // refresh below still runs and still marks the document unsaved.
                KustutaElement(m_nKursor);
                // Layout runs for every paragraph, since a joined paragraph now holds the next
                // one's elements with stale rows.
                ReastaElemendid();
                m_nShiftKursor = m_nKursor;
                Värskenda(true, false, false, true);
            }
        }
        public void ValiKõik()
        {
            // The anchor is the first element and the cursor is the final enter. The selection is
            // half-open, so it covers everything except that final enter.
            m_nShiftKursor = 0;
            m_nKursor = TooMaksKursor() - 1;
            // bBlokeeriKursor true keeps the anchor at 0 rather than collapsing it onto the
            // cursor.
            Värskenda(true, true, false);
        }
        /// <summary>
        /// This is the total number of elements. Since the document always ends with an ELENTER,
        /// the last valid cursor position is this value minus 1, on that final enter.
        /// </summary>
        private int TooMaksKursor()
        {
            // The count is over paragraphs rather than rows. Both hold the same elements, but
            // paragraphs are always up to date after an edit, before layout runs.
            int nKursor = 0;
            for (int r = 0; r < m_arrPARAGRAAF.Count; r++)
            {
                PARAGRAAF cParagraaf = m_arrPARAGRAAF[r];
                nKursor += cParagraaf.m_arrELEMENT.Count;
            }
            return nKursor;
        }
        /// <summary>
        /// A left press sets both ends to the clicked element. A right press moves the cursor only
        /// when the click falls outside the current selection, so a context menu can act on an
        /// existing selection.
        /// </summary>
        public void HiirAlla(MouseEventArgs e)
        {
            // A left press starts a new selection. HiirLiiguta then moves only the cursor while
            // the anchor stays here.
            if (e.Button == MouseButtons.Left)
            {
                m_nKursor = TooKursorPunktist(e.Location);
                m_nShiftKursor = m_nKursor;
                Värskenda(true, false, false);
            }
            else if (e.Button == MouseButtons.Right)
            {
                // The selection ends are put in order, since the anchor can be on either side of
                // the cursor.
                int n1 = m_nKursor < m_nShiftKursor ? m_nKursor : m_nShiftKursor;
                int n2 = m_nKursor > m_nShiftKursor ? m_nKursor : m_nShiftKursor;
                int n = TooKursorPunktist(e.Location);
                // The range here includes n2. For example, with a selection from 3 to 7, a right
                // click on element 5 or 7 keeps it, and a click on 9 moves the cursor to 9 and
                // collapses the selection.
                if (n < n1 || n > n2)
                {
                    m_nKursor = n;
                    m_nShiftKursor = m_nKursor;
                    Värskenda(true, false, false);
                }
            }
        }
        /// <summary>
        /// Drawing goes through GDI on the buffer's HDC. Each brush, pen and font created here is
        /// deleted after the previous object is selected back in.
        /// </summary>
        public void Joonista(System.Drawing.Graphics g)
        {
            // GetHdc locks g until ReleaseHdc at the end, so no GDI+ drawing may be done on g in
            // between; all drawing below uses GDI calls on hdc.
            IntPtr hdc = g.GetHdc();
            // The whole view rectangle is filled with the system window colour first, erasing the
            // previous frame in the buffer.
            IntPtr hPintsel = WIN32.CreateSolidBrush(ColorTranslator.ToWin32(SystemColors.Window));
            WIN32.RECT cRect = new WIN32.RECT(m_cVaade.ClientRectangle);
            WIN32.FillRect(hdc, ref cRect, hPintsel);
            WIN32.DeleteObject(hPintsel);
            // The selection ends are put in order for the inversion test below.
            int nAlgus = m_nKursor < m_nShiftKursor ? m_nKursor : m_nShiftKursor;
            int nLõpp = m_nKursor > m_nShiftKursor ? m_nKursor : m_nShiftKursor;
            Rectangle cVaatesuurus = m_cVaade.ClientRectangle;
            // The font of the very first element is selected up front. It is then swapped only
            // when an element's KIRI differs, so runs of same-font text reuse one HFONT.
            KIRI cKiri = m_arrRIDA[0].m_arrELEMENT[0].m_KIRI;
            // TooKiri is asked for the font at the current zoom. The second argument is true in
            // every call in this file.
            System.Drawing.Font cFont = cKiri.TooKiri(m_nSuum, true);
            IntPtr hFont = cFont.ToHfont();
            IntPtr hFontLama = WIN32.SelectObject(hdc, hFont);
            int nKursor = 0;
            int nRidaAlgKõrgus = 0;
            for (int r = 0; r < m_arrRIDA.Count; r++)
            {
                RIDA cRida = m_arrRIDA[r];
                // Each row starts at X minus the horizontal scroll value and at the sum of the
                // heights of the rows above, minus the vertical scroll value.
                Point cRidaAlgus = new Point(-m_cHoriKerimisriba.Value, nRidaAlgKõrgus - m_cVertKerimisriba.Value);
                Rectangle cRidasuurus = new Rectangle(cRidaAlgus, new Size(cVaatesuurus.Width, cRida.m_nKõrgus));
                // A row is drawn when any part of it overlaps the view vertically. Rows outside
                // only advance the element counter so that the cursor indices stay aligned.
                if ((cRidasuurus.Top <= cVaatesuurus.Top && cRidasuurus.Bottom >= cVaatesuurus.Top)
                    || (cRidasuurus.Top >= cVaatesuurus.Top && cRidasuurus.Bottom <= cVaatesuurus.Bottom)
                    || (cRidasuurus.Top <= cVaatesuurus.Top && cRidasuurus.Bottom >= cVaatesuurus.Bottom)
                    || (cRidasuurus.Bottom >= cVaatesuurus.Bottom && cRidasuurus.Top <= cVaatesuurus.Bottom))
                {
                    for (int e = 0; e < cRida.m_arrELEMENT.Count; e++)
                    {
                        ELEMENT cElement = cRida.m_arrELEMENT[e];
                        // Each time the font changes, the previous HFONT is restored into the DC
                        // before the new one is deleted and replaced, so no selected font is
                        // deleted.
                        if (cKiri.Võrdle(cElement.m_KIRI) == false)
                        {
                            WIN32.SelectObject(hdc, hFontLama);
                            WIN32.DeleteObject(hFont);
                            cKiri = cElement.m_KIRI;
                            cFont = cKiri.TooKiri(m_nSuum, true);
                            hFont = cFont.ToHfont();
                            hFontLama = WIN32.SelectObject(hdc, hFont);
                        }
                        bool bInvert = false;
                        // The selection is half-open: the element at the smaller end is inverted
                        // and the one at the larger end is not.
                        if (nKursor >= nAlgus && nKursor < nLõpp) bInvert = true;
                        // The types are compared exactly, not with is. Each element type gets the
                        // row measurements its own Joonista takes, and an element of any other
                        // type is not drawn but still advances nKursor.
                        if (cElement.GetType() == typeof(ELMÄRK))
                        {
                            ((ELMÄRK)cElement).Joonista(cRidaAlgus, hdc, cRida.m_nTõus, cRida.m_nKõrgus, cRida.m_nTekstiKõrgus, bInvert);
                        }
                        else if (cElement.GetType() == typeof(ELPILT))
                        {
                            ((ELPILT)cElement).Joonista(cRidaAlgus, hdc, cRida.m_nKõrgus, bInvert);
                        }
                        else if (cElement.GetType() == typeof(ELTAB))
                        {
                            ((ELTAB)cElement).Joonista(cRidaAlgus, hdc, cRida.m_nKõrgus, cRida.m_nTekstiKõrgus, bInvert);
                        }
                        else if (cElement.GetType() == typeof(ELENTER))
                        {
                            ((ELENTER)cElement).Joonista(cRidaAlgus, hdc, cRida.m_nKõrgus, cRida.m_nTekstiKõrgus, bInvert);
                        }
                        // The counter advances for every element of a drawn row, keeping it equal
                        // to the element's global index.
                        nKursor++;
                    }
                }
                else
                {
                    nKursor += cRida.m_arrELEMENT.Count;
                }
                nRidaAlgKõrgus += cRida.m_nKõrgus;
            }
            // The last selected font is swapped out and deleted, so every HFONT created by ToHfont
            // in this pass is released.
            WIN32.SelectObject(hdc, hFontLama);
            WIN32.DeleteObject(hFont);
            // The caret is drawn in a second pass, after all text, so that no later element paints
            // over it. It is drawn only while the box has focus.
            nKursor = 0;
            nRidaAlgKõrgus = 0;
            // The caret pass repeats the row geometry and the visibility test of the text pass, so
            // the caret lands on the same pixels as its element.
            for (int r = 0; r < m_arrRIDA.Count; r++)
            {
                RIDA cRida = m_arrRIDA[r];
                Point cRidaAlgus = new Point(-m_cHoriKerimisriba.Value, nRidaAlgKõrgus - m_cVertKerimisriba.Value);
                Rectangle cRidasuurus = new Rectangle(cRidaAlgus, new Size(cVaatesuurus.Width, cRida.m_nKõrgus));
                if ((cRidasuurus.Top <= cVaatesuurus.Top && cRidasuurus.Bottom >= cVaatesuurus.Top)
                    || (cRidasuurus.Top >= cVaatesuurus.Top && cRidasuurus.Bottom <= cVaatesuurus.Bottom)
                    || (cRidasuurus.Top <= cVaatesuurus.Top && cRidasuurus.Bottom >= cVaatesuurus.Bottom)
                    || (cRidasuurus.Bottom >= cVaatesuurus.Bottom && cRidasuurus.Top <= cVaatesuurus.Bottom))
                {
                    for (int e = 0; e < cRida.m_arrELEMENT.Count; e++)
                    {
                        ELEMENT cElement = cRida.m_arrELEMENT[e];
                        // The caret is drawn only while this control has focus, which is why the
                        // focus handlers redraw.
                        if (Focused && nKursor == m_nKursor)
                        {
                            // The caret is two pixels wide, at the left edge of the element at the
                            // cursor, running up from the row bottom by the row's text height.
                            Point ptKursorAlgus = new Point(cElement.m_ptPositsioon.X + cRidaAlgus.X, cElement.m_ptPositsioon.Y + cRidaAlgus.Y + (cRida.m_nKõrgus - 1));
                            // A solid pen one pixel wide in a dark grey, created and deleted for
                            // each caret drawn.
                            IntPtr hPen = WIN32.CreatePen(WIN32.PenStyle.PS_SOLID, 1, (uint)ColorTranslator.ToWin32(System.Drawing.Color.FromArgb(32, 32, 32)));
                            IntPtr hVanaPen = WIN32.SelectObject(hdc, hPen);
                            WIN32.MoveToEx(hdc, ptKursorAlgus.X, ptKursorAlgus.Y, IntPtr.Zero);
                            // The first line runs up from the row's bottom by the row's text
                            // height. The second, one pixel to the right, gives the two-pixel
                            // width.
                            WIN32.LineTo(hdc, ptKursorAlgus.X, ptKursorAlgus.Y - cRida.m_nTekstiKõrgus);
                            WIN32.MoveToEx(hdc, ptKursorAlgus.X + 1, ptKursorAlgus.Y, IntPtr.Zero);
                            WIN32.LineTo(hdc, ptKursorAlgus.X + 1, ptKursorAlgus.Y - cRida.m_nTekstiKõrgus);
                            WIN32.SelectObject(hdc, hVanaPen);
                            WIN32.DeleteObject(hPen);
                        }
                        nKursor++;
                    }
                }
                else
                {
                    nKursor += cRida.m_arrELEMENT.Count;
                }
                nRidaAlgKõrgus += cRida.m_nKõrgus;
            }
            // Releasing the HDC unlocks g, so Värskenda can copy the buffer to the view.
            g.ReleaseHdc();
        }
        /// <summary>
        /// The cursor is a single index over all elements of all paragraphs in order.
        /// m_nShiftKursor is the other end of the selection, and the selection covers indices from
        /// the smaller to the larger, with the end excluded.
        /// </summary>
        public void Värskenda(bool bNäitaKursor, bool bBlokeeriKursor, bool bShiftSees, bool bMuutus = false)
        {
            // Unless Shift is held or the caller asks to keep the anchor, every refresh collapses
            // the selection onto the cursor. Callers that set both ends themselves pass
            // bBlokeeriKursor true.
            if (bShiftSees == false && bBlokeeriKursor == false)
            {
                m_nShiftKursor = m_nKursor;
            }
            if (bMuutus == true)
            {
                m_bSalvestatud = false;
            }
            // The cursor rectangle, in document coordinates without scrolling, is used to scroll
            // the cursor into view. It stays empty if m_nKursor matches no element.
            Rectangle cKursoriSuurus = new Rectangle(0, 0, 0, 0);
            int nKursorAlus = 0;
            // The running top of the current row. It equals the sum of the heights of the rows
            // above.
            int nRidaKõrgus = 0;
            Size cSuurus = new Size(0, 0);
            // The row and column are counted from 1 for the frame's status display.
            int nKursoriRida = 0;
            int nKursoriVeerg = 0;
            // Element, mille koordinaatidele jääb kursor
            ELEMENT cKursoriElement = null;
            PARAGRAAF cKursoriParagraaf = null;
            // Leia kursori koordinaadid: 
            // 1) Arvuta tekstiboksi suurus, mis vajalik kõigi elementide näitamiseks ning 
            // 2) Leia kursori koordinaadid.
            for (int r = 0; r < m_arrRIDA.Count; r++)
            {
                RIDA cRida = m_arrRIDA[r];
                for (int e = 0; e < cRida.m_arrELEMENT.Count; e++)
                {
                    ELEMENT cElement = cRida.m_arrELEMENT[e];
                    // The content width is the furthest right edge of any element, so the widest
                    // row sets the horizontal scroll range.
                    if (cSuurus.Width < cElement.m_ptPositsioon.X + cElement.m_cSuurus.Width)
                    {
                        cSuurus.Width = cElement.m_ptPositsioon.X + cElement.m_cSuurus.Width;
                    }
                    // For example, with the cursor on the first element of the second row, the row
                    // is 2 and the column is 1, and the rectangle's top is the first row's height.
                    if (m_nKursor == nKursorAlus)
                    {
                        cKursoriSuurus = new Rectangle(cElement.m_ptPositsioon.X, nRidaKõrgus, cElement.m_cSuurus.Width, cRida.m_nKõrgus);
                        cKursoriElement = cElement;
                        cKursoriParagraaf = cRida.m_PARAGRAAF;
                        nKursoriRida = r + 1;
                        nKursoriVeerg = e + 1;
                    }
                    nKursorAlus++;
                }
                nRidaKõrgus += cRida.m_nKõrgus;
                // The content height is the sum of all row heights, the same total as the row tops
                // reach.
                cSuurus.Height += cRida.m_nKõrgus;
            }
            // Määrame kerimisribade suurused
            if (cSuurus.Width < m_cVaade.ClientSize.Width)
            {
                // Content narrower than the view gets Maximum 0, so the bar has nothing to scroll.
                m_cHoriKerimisriba.Maximum = 0;
            }
            else
            {
                // For example, content 800 wide in a view 500 wide with LargeChange 10 gives
                // Maximum 310. The ScrollBar lets the user reach Maximum - LargeChange + 1, here
                // 301, so the right edge of the content can be brought into view.
                m_cHoriKerimisriba.Maximum = cSuurus.Width - m_cVaade.ClientSize.Width + m_cHoriKerimisriba.LargeChange;
            }
            if (cSuurus.Height < m_cVaade.ClientSize.Height)
            {
                m_cVertKerimisriba.Maximum = 0;
            }
            else
            {
                m_cVertKerimisriba.Maximum = cSuurus.Height - m_cVaade.ClientSize.Height + m_cVertKerimisriba.LargeChange;
            }
            // Pane kursori kerimisribad nii, et kursori koordinaadid jääksid vaatesse
            if (bNäitaKursor)
            {
                // If the cursor is left of the scrolled view, the view moves so that the cursor's
                // left edge is at the view's left edge.
                int nKerimisribaKoht = m_cHoriKerimisriba.Value;
                if (nKerimisribaKoht > cKursoriSuurus.Left)
                {
                    nKerimisribaKoht = cKursoriSuurus.Left;
                }
                // For example, a cursor spanning 600 to 610 with Value 0 and a view 500 wide gives
                // 610 - 0 > 500, so Value becomes 110 and the cursor's right edge meets the view's
                // right edge.
                if (cKursoriSuurus.Right - nKerimisribaKoht > m_cVaade.ClientSize.Width)
                {
                    nKerimisribaKoht = cKursoriSuurus.Right - m_cVaade.ClientSize.Width;
                }
                m_cHoriKerimisriba.Value = nKerimisribaKoht;
                // The vertical rule is the same on rows: a cursor row above the view becomes the
                // top row, and one below it becomes the bottom row.
                int nKerimisribaKoht1 = m_cVertKerimisriba.Value;
                if (nKerimisribaKoht1 > cKursoriSuurus.Top)
                {
                    nKerimisribaKoht1 = cKursoriSuurus.Top;
                }
                if (cKursoriSuurus.Bottom - nKerimisribaKoht1 > m_cVaade.ClientSize.Height)
                {
                    nKerimisribaKoht1 = cKursoriSuurus.Bottom - m_cVaade.ClientSize.Height;
                }
                m_cVertKerimisriba.Value = nKerimisribaKoht1;
            }
            // Joonistame vaates asuva teksti ümber
            Joonista(m_gGraafika);
            // The buffer is copied straight onto the view through a Graphics created for it and
            // disposed at once.
            Graphics g2 = m_cVaade.CreateGraphics();
            g2.DrawImage(m_bmGraafika, new Point(0, 0));
            g2.Dispose();
            // Uuendame Dokumendi aknas tööribade olekut
            if (Focused)
            {
                // This dereferences the element under the cursor. It relies on the document always
                // holding at least one element and on the cursor being within 0 .. element count -
                // 1.
                m_cDokument.m_cRaam.SätiRibad(m_arrTAGASIVÕTMAmiinus.Count != 0, m_arrUUESTITEGEMAmiinus.Count != 0, m_nKursor != m_nShiftKursor, m_nKursor != m_nShiftKursor, Clipboard.ContainsData("NOTE") || Clipboard.ContainsText() || Clipboard.ContainsImage(), cKursoriElement, cKursoriParagraaf, nKursoriRida, nKursoriVeerg, cKursoriElement.GetType() == typeof(ELPILT));
            }
        }
        /// <summary>
        /// Control characters below space are ignored here. Enter, Tab and Backspace reach the
        /// document through KlahvAlla instead.
        /// </summary>
        private void LisaMärk(char sMärk)
        {
            // Characters below space are dropped here: '\r' from Enter, '\b' from Backspace, '\t'
            // from Tab, and Ctrl combinations.
            if (sMärk >= ' ')
            {
                AlustaKirjutamist();
                // Typing over a selection deletes it first, so the new character lands where the
                // selection started.
                KustutaValitudElemendid();
                int nKursor = 0;
                // Paragraphs are walked because the character is inserted into a paragraph's
                // element list, and only that paragraph is laid out again.
                for (int r = 0; r < m_arrPARAGRAAF.Count; r++)
                {
                    PARAGRAAF cParagraaf = m_arrPARAGRAAF[r];
                    for (int rr = 0; rr < cParagraaf.m_arrELEMENT.Count; rr++)
                    {
                        if (nKursor == m_nKursor)
                        {
                            ELEMENT cElement = cParagraaf.m_arrELEMENT[rr];
                            // Overwrite mode replaces the character at the cursor only if it is a
                            // plain character and not the paragraph's last element. Otherwise a
                            // new character is inserted, so the trailing enter is never
                            // overwritten.
                            if (m_bInsertSees && cElement.GetType() == typeof(ELMÄRK) && rr < cParagraaf.m_arrELEMENT.Count - 1)
                            {
                                ((ELMÄRK)cElement).m_sMärk = sMärk;
                                ((ELMÄRK)cElement).ArvutaSuurus(m_nSuum);
                            }
                            else
                            {
                                // For example, with overwrite off, "ab¶" with the cursor on 'b'
                                // and the key 'x' becomes "axb¶", and the cursor moves to 'b' at
                                // index 2.
                                ELMÄRK cMärk = new ELMÄRK();
                                cMärk.m_sMärk = sMärk;
                                // A new character takes the font and highlight of the element it
                                // is inserted before.
                                cMärk.m_KIRI = (KIRI)cElement.m_KIRI.Clone();
                                cMärk.m_nEsiletõst = cElement.m_nEsiletõst;
                                cMärk.ArvutaSuurus(m_nSuum);
                                cParagraaf.m_arrELEMENT.Insert(rr, cMärk);
                            }
                            // In both modes the cursor moves past the new or overwritten
                            // character. For example, overwriting 'a' in "ab¶" with 'x' gives
                            // "xb¶", with the cursor on 'b'.
                            m_nKursor++;
                            m_nShiftKursor = m_nKursor;
                            // Only the changed paragraph is laid out again. The rows of other
                            // paragraphs keep their elements and heights.
                            cParagraaf.ReastaRead(m_arrRIDA, m_cVaade.ClientSize.Width);
                            // bMuutus true marks the document as unsaved.
                            Värskenda(true, false, false, true);
                            return;
                        }
                        nKursor++;
                    }
                }
            }
        }
        /// <summary>
        /// Element indices are global, as for the cursor. The method returns false when nothing is
        /// removed: past the end, or on the last element of the last paragraph.
        /// </summary>
        private bool KustutaElement(int nIndeks)
        {
            // The index is counted over paragraphs, so the match gives both the paragraph and the
            // local position.
            int nKursor = 0;
            for (int r = 0; r < m_arrPARAGRAAF.Count; r++)
            {
                PARAGRAAF cParagraaf = m_arrPARAGRAAF[r];
                for (int rr = 0; rr < cParagraaf.m_arrELEMENT.Count; rr++)
                {
                    if (nKursor == nIndeks)
                    {
                        ELEMENT cElement = cParagraaf.m_arrELEMENT[rr];
                        // Deleting an ELENTER that is not the last one joins the paragraphs. The
                        // next paragraph's elements are appended, all of its rows are removed, and
                        // the paragraph itself is dropped.
                        if (cElement.GetType() == typeof(ELENTER) && r < m_arrPARAGRAAF.Count - 1)
                        {
                            // A deletion joins the open typing burst, so a run of deletes and
                            // keystrokes becomes one undo step.
                            AlustaKirjutamist();
                            // For example, paragraphs "a¶" (indices 0 and 1) and "b¶" (2 and 3),
                            // with index 1 deleted, become one paragraph "ab¶". Index 2 is now the
                            // second paragraph's old ELENTER, and nothing is laid out until the
                            // caller runs ReastaElemendid.
                            cParagraaf.m_arrELEMENT.RemoveAt(rr);
                            PARAGRAAF cJärgmineParagraaf = m_arrPARAGRAAF[r + 1];
                            // GetRange takes every element of the next paragraph, including its
                            // ELENTER, so the joined paragraph again ends in an enter.
                            cParagraaf.m_arrELEMENT.AddRange(cJärgmineParagraaf.m_arrELEMENT.GetRange(0, cJärgmineParagraaf.m_arrELEMENT.Count));
                            // Rows of the removed paragraph are found and removed one at a time,
                            // starting the scan over after each RemoveAt, since removing an item
                            // shifts the rest of the list.
                            while (true)
                            {
                                bool bLeiti = false;
                                for (int rrr = 0; rrr < m_arrRIDA.Count; rrr++)
                                {
                                    if (m_arrRIDA[rrr].m_PARAGRAAF == cJärgmineParagraaf)
                                    {
                                        m_arrRIDA.RemoveAt(rrr);
                                        bLeiti = true;
                                        break;
                                    }
                                }
                                if (bLeiti == false)
                                {
                                    break;
                                }
                            }
                            // The paragraph is removed only after its rows are gone, so no row
                            // points to a paragraph that is no longer in the list.
                            m_arrPARAGRAAF.RemoveAt(r + 1);
                            return true;
                        }
                        else if (rr < cParagraaf.m_arrELEMENT.Count - 1)
                        {
                            AlustaKirjutamist();
                            cParagraaf.m_arrELEMENT.RemoveAt(rr);
                            return true;
                        }
                    }
                    nKursor++;
                }
            }
            // A false result also covers an index past the end. Callers that ignore it still lay
            // out and refresh.
            return false;
        }
        /// <summary>
        /// All elements in the selection are removed by deleting at the smaller end repeatedly,
        /// since each removal shifts the rest left. Returns true only when there was a selection.
        /// </summary>
        private bool KustutaValitudElemendid()
        {
            // For example, a selection from 7 to 4 removes the element at index 4 three times, and
            // the cursor ends at 4.
            int n1 = m_nKursor < m_nShiftKursor ? m_nKursor : m_nShiftKursor;
            int n2 = m_nKursor > m_nShiftKursor ? m_nKursor : m_nShiftKursor;
            if (n1 != n2)
            {
                // The loop runs n2 - n1 times, deleting at n1 each time. When it reaches the
                // document's final enter, KustutaElement refuses and the remaining iterations do
                // nothing.
                for (int r = n1; r < n2; r++)
                {
                    KustutaElement(n1);
                }
                // All paragraphs are laid out again, since a selection over several paragraphs
                // joins them.
                ReastaElemendid();
                m_nKursor = n1;
                m_nShiftKursor = m_nKursor;
                // Värskenda is given true for bMuutus, so deleting a selection marks the document
                // unsaved.
                Värskenda(true, false, false, true);
                return true;
            }
            return false;
        }
        /// <summary>
        /// Lays out every paragraph again at the view's current width. Each ReastaRead works on the
        /// shared m_arrRIDA, so the rows must already be in paragraph order, as every insertion and
        /// removal here keeps them.
        /// </summary>
        public void ReastaElemendid()
        {
            for (int r = 0; r < m_arrPARAGRAAF.Count; r++)
            {
                PARAGRAAF cParagraaf = m_arrPARAGRAAF[r];
                cParagraaf.ReastaRead(m_arrRIDA, m_cVaade.ClientSize.Width);
            }
        }
        /// <summary>
        /// A tab is a separate undo step with its own before and after pair, not part of a typing
        /// burst.
        /// </summary>
        private void LisaTab()
        {
            // The selection is deleted before the snapshot. KustutaElement opens a typing burst,
            // and KoopiaMiinus below closes it, so deleting the selection becomes its own undo
            // step before the tab.
            KustutaValitudElemendid();
            int nKursor = 0;
            for (int r = 0; r < m_arrPARAGRAAF.Count; r++)
            {
                PARAGRAAF cParagraaf = m_arrPARAGRAAF[r];
                for (int rr = 0; rr < cParagraaf.m_arrELEMENT.Count; rr++)
                {
                    if (nKursor == m_nKursor)
                    {
                        // The snapshot is taken only once the cursor is found. A cursor matching
                        // no element records nothing and inserts nothing.
                        KoopiaMiinus("Trükkimine");
                        ELEMENT cElement = cParagraaf.m_arrELEMENT[rr];
                        // The tab takes the font and highlight of the element it is inserted
                        // before, like a typed character.
                        ELTAB cTab = new ELTAB();
                        cTab.m_KIRI = (KIRI)cElement.m_KIRI.Clone();
                        cTab.m_nEsiletõst = cElement.m_nEsiletõst;
                        cTab.ArvutaSuurus(m_nSuum);
                        cParagraaf.m_arrELEMENT.Insert(rr, cTab);
                        // The cursor moves past the tab onto the element it was inserted before.
                        m_nKursor++;
                        m_nShiftKursor = m_nKursor;
                        cParagraaf.ReastaRead(m_arrRIDA, m_cVaade.ClientSize.Width);
                        Värskenda(true, false, false, true);
                        // The after snapshot is taken after the refresh, so it records the moved
                        // cursor and the collapsed selection.
                        KoopiaPluss("Trükkimine");
                        return;
                    }
                    nKursor++;
                }
            }
        }
        /// <summary>
        /// This maps a point in view coordinates to a cursor index. An exact element hit wins
        /// outright. Otherwise the last row whose band contains the Y gives its first index, and
        /// rows above the point give their last passed element.
        /// </summary>
        private int TooKursorPunktist(Point ptPunkt)
        {
            // For example, a click at Y 10 right of the end of row 0 (height 20) hits no element.
            // Every element of row 0 then contains the point (its Left, 10), so the result is that
            // row's first index. A click below the last row sees every element's Bottom above it,
            // so the result is the final enter.
            int nLäheduses = 0;
            int nKursor = 0;
            int nRidaAlgKõrgus = 0;
            for (int r = 0; r < m_arrRIDA.Count; r++)
            {
                RIDA cRida = m_arrRIDA[r];
                int nUus = nKursor;
                for (int rr = 0; rr < cRida.m_arrELEMENT.Count; rr++)
                {
                    ELEMENT cElement = cRida.m_arrELEMENT[rr];
                    // The row origin is the same as in Joonista: scrolled X, and the sum of the
                    // heights of the rows above minus the vertical scroll.
                    Point ptRidaAlgus = new Point(-m_cHoriKerimisriba.Value, nRidaAlgKõrgus - m_cVertKerimisriba.Value);
                    Point ptElemendiAlgus = new Point(cElement.m_ptPositsioon.X + ptRidaAlgus.X, cElement.m_ptPositsioon.Y + ptRidaAlgus.Y);
                    // The hit box is the element's width by the whole row's height, so a click
                    // anywhere in the row's band above or below a short character still hits it.
                    Rectangle cElemendiSuurus = new Rectangle(ptElemendiAlgus, new Size(cElement.m_cSuurus.Width, cRida.m_nKõrgus));
                    if (cElemendiSuurus.Contains(ptPunkt))
                    {
                        return nKursor;
                    }
                    // The band test sets nLäheduses to the row's first index for every element
                    // whose band holds the point's Y. Because it comes before the Bottom test, it
                    // wins for the row the point is in.
                    if (cElemendiSuurus.Contains(new Point(cElemendiSuurus.Left, ptPunkt.Y)))
                    {
                        nLäheduses = nUus;
                    }
                    else if (cElemendiSuurus.Bottom < ptPunkt.Y)
                    {
                        nLäheduses = nKursor;
                    }
                    nKursor++;
                }
                nRidaAlgKõrgus += cRida.m_nKõrgus;
            }
            // With no exact hit, the last candidate seen wins, and it is 0 if the document held no
            // elements.
            return nLäheduses;
        }
        public void LisaPilt()
        {
            // The file dialog is disposed after use, and focus returns to the text box even when
            // the dialog is cancelled.
            OpenFileDialog cOpen = new OpenFileDialog();
            cOpen.Title = "Lisa pilt";
            cOpen.Filter = "BMP failid|*.bmp|JPG failid|*.jpg|GIF failid|*.gif|PNG failid|*.png|Kõik failid|*.*";
            // FilterIndex is 1-based, so 5 selects the fifth pair, "Kõik failid|*.*", and every
            // file is listed at first.
            cOpen.FilterIndex = 5;
            cOpen.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
            if (cOpen.ShowDialog() == DialogResult.OK)
            {
                // Any exception from loading the file or inserting the picture shows the
                // unsuitable file type message and changes nothing else here.
                try
                {
                    Bitmap bm = new Bitmap(cOpen.FileName);
                    LisaPilt(bm);
                    // The loaded bitmap is disposed once LisaPilt has drawn it into its own copy,
                    // releasing the file handle that Bitmap holds.
                    bm.Dispose();
                }
                catch (Exception)
                {
                    MessageBox.Show("Mittesobiv failitüüp.");
                }
            }
            cOpen.Dispose();
            Focus();
        }
        /// <summary>
        /// The picture is copied into a new Bitmap, because the caller disposes the source right
        /// after this call.
        /// </summary>
        private void LisaPilt(Bitmap bm)
        {
            // The copy has the source's pixel size and is drawn at (0, 0), so the element owns a
            // bitmap that does not depend on the caller's.
            Bitmap bm2 = new Bitmap(bm.Width, bm.Height);
            Graphics g2 = Graphics.FromImage(bm2);
            g2.DrawImage(bm, new Point(0, 0));
            g2.Dispose();
            // As in LisaTab, the selection is deleted before the snapshot, so the deletion becomes
            // an undo step of its own.
            KustutaValitudElemendid();
            int nKursor = 0;
            for (int r = 0; r < m_arrPARAGRAAF.Count; r++)
            {
                PARAGRAAF cParagraaf = m_arrPARAGRAAF[r];
                for (int rr = 0; rr < cParagraaf.m_arrELEMENT.Count; rr++)
                {
                    if (nKursor == m_nKursor)
                    {
                        // The before snapshot is taken only when the cursor position is found.
                        KoopiaMiinus("Pildi lisamine");
                        ELEMENT cElement = cParagraaf.m_arrELEMENT[rr];
                        ELPILT cPilt = new ELPILT();
                        cPilt.m_bmKujutis = bm2;
                        // The picture takes the font and highlight of the element it is inserted
                        // before, so its KIRI is set like a character's.
                        cPilt.m_KIRI = (KIRI)cElement.m_KIRI.Clone();
                        cPilt.m_nEsiletõst = cElement.m_nEsiletõst;
                        cPilt.ArvutaSuurus(m_nSuum);
                        cParagraaf.m_arrELEMENT.Insert(rr, cPilt);
                        // Unlike typing, the cursor does not advance, so it stays on the inserted
                        // picture.
                        m_nShiftKursor = m_nKursor;
                        // Only the changed paragraph is laid out again. The picture's height can
                        // change its row's height.
                        cParagraaf.ReastaRead(m_arrRIDA, m_cVaade.ClientSize.Width);
                        // bMuutus true marks the document as unsaved before the after snapshot is
                        // taken.
                        Värskenda(true, false, false, true);
                        KoopiaPluss("Pildi lisamine");
                        return;
                    }
                    nKursor++;
                }
            }
        }
        /// <summary>
        /// A single selected picture goes out as an image and as "NOTE". An all-text selection goes
        /// out as plain text with enters as \n. Anything mixing pictures uses the "NOTE" format,
        /// which keeps pictures and text together.
        /// </summary>
        public void KopeeriLõikelauda()
        {
            // Kopeerib kursori alla jäävad märgid lõikelauda. 
            // Kui kursori alla jääv element on pilt, siis kopeeri see sisemise lõikelauda Clipboard.SetImage(Bitmap);
            // Kui kursori alla jäävad sümbolid sisaldavad pilti, siis pane need oma lõikelaua vormingusse.
            // Muudel juhtudel (ehk et kursori alla jäävad sümbolid koosnevad ainult märkidest, ent mitte piltidest)
            // kopeeri kursori alla jäävad sümbolid sisemise lõikelauda ClipBoard.SetText(string).
            if (m_nKursor == m_nShiftKursor)
            {
            }
            else
            {
                // The selection ends are put in order. The range is half-open, so nLõpp itself is
                // not copied.
                int nAlgus = m_nKursor < m_nShiftKursor ? m_nKursor : m_nShiftKursor;
                int nLõpp = m_nKursor > m_nShiftKursor ? m_nKursor : m_nShiftKursor;
                // The element at the selection start decides the single-picture case. For a
                // one-element selection it is the whole selection.
                ELEMENT cValitudElement = TooElement(nAlgus);
                // nAlgus == nLõpp - 1 means exactly one element is selected.
                if (nAlgus == nLõpp - 1 && cValitudElement.GetType() == typeof(ELPILT))
                {
                    // Clipboard.Clear empties the clipboard before the new data object is set.
                    Clipboard.Clear();
                    // The image for other programs, and beside it the same picture in the "NOTE"
                    // format, which Kleebi takes first.
                    DataObject cAndmed = new DataObject();
                    cAndmed.SetImage(((ELPILT)cValitudElement).m_bmKujutis);
                    LÕIKELAUD cPilt = new LÕIKELAUD();
                    cPilt.Lisa(((ELPILT)cValitudElement).m_bmKujutis);
                    cAndmed.SetData("NOTE", cPilt);
                    // SetDataObject puts both formats on the clipboard in one call.
                    Clipboard.SetDataObject(cAndmed);
                }
                else if (nAlgus != nLõpp)
                {
                    bool bTekstOK = true;
                    // Võtame vaatluse alla, et ei sisalda kõik kursori näitavad märgid pilti.
                    int nKursor = 0;
                    for (int r = 0; r < m_arrRIDA.Count; r++)
                    {
                        RIDA cRida = m_arrRIDA[r];
                        for (int rr = 0; rr < cRida.m_arrELEMENT.Count; rr++)
                        {
                            // The range test is half-open: nAlgus is included and nLõpp is not,
                            // matching the selection drawn by Joonista.
                            if (nAlgus <= nKursor && nLõpp > nKursor)
                            {
                                // Leidsime kursori märkidele vastava elemendi
                                ELEMENT cElement = cRida.m_arrELEMENT[rr];
                                if (cElement.GetType() == typeof(ELPILT))
                                {
                                    bTekstOK = false;
                                }
                            }
                            nKursor++;
                        }
                    }
                    // Sisemissse lõikelauda
                    if (bTekstOK)
                    {
                        // For example, a selection over "a b¶c" gives "a b\nc": enters become
                        // '\n', tabs '\t', and characters themselves.
                        string sLõikelauda = "";
                        nKursor = 0;
                        // Paneme märgid ClipBoard.SetTexti
                        for (int r = 0; r < m_arrRIDA.Count; r++)
                        {
                            RIDA cRida = m_arrRIDA[r];
                            for (int rr = 0; rr < cRida.m_arrELEMENT.Count; rr++)
                            {
                                if (nAlgus <= nKursor && nLõpp > nKursor)
                                {
                                    // Leidsime kursori märkidele vastava elemendi
                                    ELEMENT cElement = cRida.m_arrELEMENT[rr];
                                    if (cElement.GetType() == typeof(ELENTER))
                                    {
                                        sLõikelauda += '\n'.ToString();
                                    }
                                    else if (cElement.GetType() == typeof(ELTAB))
                                    {
                                        sLõikelauda += '\t'.ToString();
                                    }
                                    else if (cElement.GetType() == typeof(ELMÄRK))
                                    {
                                        sLõikelauda += ((ELMÄRK)cElement).m_sMärk.ToString();
                                    }
                                }
                                nKursor++;
                            }
                        }
                        Clipboard.Clear();
                        // Text goes out in the standard text format, so other programs can paste
                        // it, and KleebiLõikelauast reads it back through its text branch.
                        Clipboard.SetText(sLõikelauda);
                    }
                    // Tekstis oli pilt. 
                    // Pane Bitmapid ja ELEMENTID Clipboardi
                    else
                    {
                        // Each selected element becomes one LÕIKELAUD item: a char for an enter,
                        // tab or character, and a Bitmap for a picture. KleebiLõikelauast reads
                        // them back in the same order.
                        LÕIKELAUD cLõikelauda = new LÕIKELAUD();
                        nKursor = 0;
                        for (int r = 0; r < m_arrRIDA.Count; r++)
                        {
                            RIDA cRida = m_arrRIDA[r];
                            for (int rr = 0; rr < cRida.m_arrELEMENT.Count; rr++)
                            {
                                if (nAlgus <= nKursor && nLõpp > nKursor)
                                {
                                    // Leidsime kursori märkidele vastava elemendi
                                    ELEMENT cElement = cRida.m_arrELEMENT[rr];
                                    if (cElement.GetType() == typeof(ELENTER))
                                    {
                                        cLõikelauda.Lisa('\n');
                                    }
                                    else if (cElement.GetType() == typeof(ELTAB))
                                    {
                                        cLõikelauda.Lisa('\t');
                                    }
                                    else if (cElement.GetType() == typeof(ELMÄRK))
                                    {
                                        cLõikelauda.Lisa(((ELMÄRK)cElement).m_sMärk);
                                    }
                                    else if (cElement.GetType() == typeof(ELPILT))
                                    {
                                        cLõikelauda.Lisa(((ELPILT)cElement).m_bmKujutis);
                                    }
                                }
                                nKursor++;
                            }
                        }
                        Clipboard.Clear();
                        // The object goes on the clipboard under the custom "NOTE" format, which
                        // KleebiLõikelauast checks first.
                        Clipboard.SetData("NOTE", cLõikelauda);
                    }
                }
            }
        }
        /// <summary>
        /// The formats are tried in this order: "NOTE" first, so content copied here comes back
        /// with its pictures, then text, then an image.
        /// </summary>
        public void KleebiLõikelauast()
        {
            // This cache covers codes 0-255 only and lasts for a single paste. A repeated
            // character reuses the first measured one's size fields instead of calling
            // ArvutaSuurus again.
            bool[] bMõõdetud = new bool[256];
            // The cache is indexed by character code, so only codes up to 255 can use it. Other
            // characters are measured one by one.
            ELMÄRK[] arrMärk = new ELMÄRK[256];
            // The checks are exclusive: only the first format present is pasted.
            if (Clipboard.ContainsData("NOTE"))
            {
                // The before snapshot is taken before the selection is deleted, so the deleted
                // selection is part of the state undo returns to.
                KoopiaMiinus("Kleepimine");
                // The data is read back as the same LÕIKELAUD type that KopeeriLõikelauda stores.
                LÕIKELAUD cLõikelauda = (LÕIKELAUD)Clipboard.GetData("NOTE");
                KustutaValitudElemendid();
                // nKursor2 first marks where pasting starts, and then counts each inserted item so
                // it ends at the first position after the pasted content.
                int nKursor2 = m_nKursor;
                int nKursor = 0;
                for (int r = 0; r < m_arrPARAGRAAF.Count; r++)
                {
                    PARAGRAAF cParagraaf = m_arrPARAGRAAF[r];
                    for (int rr = 0; rr < cParagraaf.m_arrELEMENT.Count; rr++)
                    {
                        // Pasted items are inserted one by one at nKoht in the current paragraph.
                        // nKursor2 counts them, so the cursor ends just after the pasted content.
                        if (nKursor == nKursor2)
                        {
                            int nKoht = rr;
                            int nKohtParagraaf = r;
                            PARAGRAAF cParals = cParagraaf;
                            // Üldarv is the number of stored items. Each is either a char or a
                            // Bitmap, and any other type is skipped.
                            for (int ry = 0; ry < cLõikelauda.Üldarv; ry++)
                            {
                                if (cLõikelauda.TooObjekt(ry).GetType() == typeof(char))
                                {
                                    char cChar = (char)cLõikelauda.TooObjekt(ry);
                                    // A pasted newline splits the paragraph exactly as the Enter
                                    // key does, and insertion continues at the start of the new
                                    // paragraph.
                                    if (cChar == '\n')
                                    {
                                        // The element at nKoht supplies the font and highlight for
                                        // the new enter, as the element at the cursor does for the
                                        // Enter key.
                                        ELEMENT cElement = cParals.m_arrELEMENT[nKoht];
                                        PARAGRAAF cPlõpp = new PARAGRAAF();
                                        cPlõpp.m_bMurraRida = cParals.m_bMurraRida;
                                        cPlõpp.m_Joondus = cParals.m_Joondus;
                                        cPlõpp.m_arrELEMENT.AddRange(cParals.m_arrELEMENT.GetRange(nKoht, cParals.m_arrELEMENT.Count - nKoht));
                                        cParals.m_arrELEMENT.RemoveRange(nKoht, cParals.m_arrELEMENT.Count - nKoht);
                                        ELENTER cEnter = new ELENTER();
                                        cEnter.m_KIRI = (KIRI)cElement.m_KIRI.Clone();
                                        cEnter.m_nEsiletõst = cElement.m_nEsiletõst;
                                        cEnter.ArvutaSuurus(m_nSuum);
                                        cParals.m_arrELEMENT.Add(cEnter);
                                        // The new paragraph goes after the one being split, and
                                        // nKohtParagraaf tracks where the following split must
                                        // insert.
                                        m_arrPARAGRAAF.Insert(nKohtParagraaf + 1, cPlõpp);
                                        // The new paragraph's empty row goes after the last row of
                                        // the paragraph being split, keeping rows in paragraph
                                        // order. Layout is left to ReastaElemendid at the end.
                                        for (int rrr = m_arrRIDA.Count - 1; rrr >= 0; rrr--)
                                        {
                                            if (m_arrRIDA[rrr].m_PARAGRAAF == cParals)
                                            {
                                                RIDA cRida = new RIDA();
                                                cRida.m_PARAGRAAF = cPlõpp;
                                                m_arrRIDA.Insert(rrr + 1, cRida);
                                                break;
                                            }
                                        }
                                        // Insertion moves to the start of the new paragraph. The
                                        // new enter added above shifts every later index by one,
                                        // which nKursor2++ accounts for.
                                        nKohtParagraaf++;
                                        cParals = cPlõpp;
                                        nKoht = 0;
                                        nKursor2++;
                                    }
                                    else if (cChar == '\t')
                                    {
                                        // A pasted tab becomes an ELTAB with the font and
                                        // highlight of the element it is inserted before.
                                        ELEMENT cElement = cParals.m_arrELEMENT[nKoht];
                                        ELTAB cTab = new ELTAB();
                                        cTab.m_KIRI = (KIRI)cElement.m_KIRI.Clone();
                                        cTab.m_nEsiletõst = cElement.m_nEsiletõst;
                                        cTab.ArvutaSuurus(m_nSuum);
                                        cParals.m_arrELEMENT.Insert(nKoht, cTab);
                                        nKoht++;
                                        nKursor2++;
                                    }
                                    else
                                    {
                                        ELEMENT cElement = cParals.m_arrELEMENT[nKoht];
                                        ELMÄRK cMärk = new ELMÄRK();
                                        cMärk.m_sMärk = cChar;
                                        cMärk.m_KIRI = (KIRI)cElement.m_KIRI.Clone();
                                        cMärk.m_nEsiletõst = cElement.m_nEsiletõst;
                                        // For example, pasting "aaa" measures the first 'a' with
                                        // ArvutaSuurus and copies its size fields into the next
                                        // two. The cache key is the code alone, which is enough
                                        // because every character in this paste takes the KIRI of
                                        // the same element at nKoht.
                                        if (cChar <= 255)
                                        {
                                            if (bMõõdetud[cChar] == false)
                                            {
                                                cMärk.ArvutaSuurus(m_nSuum);
                                                arrMärk[cChar] = new ELMÄRK();
                                                // Only the measured fields are kept in the cache
                                                // entry. The pasted character keeps its own KIRI and
                                                // highlight.
                                                arrMärk[cChar].m_cSuurus = cMärk.m_cSuurus;
                                                arrMärk[cChar].m_nTõus = cMärk.m_nTõus;
                                                arrMärk[cChar].m_nLaius = cMärk.m_nLaius;
                                                arrMärk[cChar].m_nIndeksKõrgus = cMärk.m_nIndeksKõrgus;
                                                bMõõdetud[cChar] = true;
                                            }
                                            else
                                            {
                                                cMärk.m_cSuurus = arrMärk[cChar].m_cSuurus;
                                                cMärk.m_nTõus = arrMärk[cChar].m_nTõus;
                                                cMärk.m_nLaius = arrMärk[cChar].m_nLaius;
                                                cMärk.m_nIndeksKõrgus = arrMärk[cChar].m_nIndeksKõrgus;
                                            }
                                        }
                                        else
                                        {
                                            cMärk.ArvutaSuurus(m_nSuum);
                                        }
                                        // The character goes before the element at nKoht, and
                                        // nKoht then moves past it, so the content keeps its
                                        // order.
                                        cParals.m_arrELEMENT.Insert(nKoht, cMärk);
                                        nKoht++;
                                        nKursor2++;
                                    }
                                }
                                else if (cLõikelauda.TooObjekt(ry).GetType() == typeof(Bitmap))
                                {
                                    // Each pasted picture is drawn into a new Bitmap of the same
                                    // size, so the element owns its pixels rather than sharing the
                                    // clipboard item.
                                    Bitmap img = (Bitmap)cLõikelauda.TooObjekt(ry);
                                    Bitmap pilt2 = new Bitmap(img.Width, img.Height);
                                    Graphics g = Graphics.FromImage(pilt2);
                                    g.DrawImage(img, new Point(0, 0));
                                    g.Dispose();
                                    ELEMENT cElement = cParals.m_arrELEMENT[nKoht];
                                    ELPILT cPilt = new ELPILT();
                                    cPilt.m_bmKujutis = pilt2;
                                    cPilt.m_KIRI = (KIRI)cElement.m_KIRI.Clone();
                                    cPilt.m_nEsiletõst = cElement.m_nEsiletõst;
                                    cPilt.ArvutaSuurus(m_nSuum);
                                    cParals.m_arrELEMENT.Insert(nKoht, cPilt);
                                    nKoht++;
                                    nKursor2++;
                                }
                            }
                            // The cursor ends just after the pasted content, and the anchor is
                            // collapsed onto it.
                            m_nKursor = nKursor2;
                            m_nShiftKursor = m_nKursor;
                            // All paragraphs are laid out again, since splits added paragraphs
                            // whose rows are still empty.
                            ReastaElemendid();
                            Värskenda(true, true, false, true);
                            // The after snapshot is taken after the refresh, recording the moved
                            // cursor.
                            KoopiaPluss("Kleepimine");
                            return;
                        }
                        nKursor++;
                    }
                }
            }
            else if (Clipboard.ContainsText())
            {
                // The text branch takes the same steps as the "NOTE" branch, with characters from
                // the clipboard string.
                KoopiaMiinus("Kleepimine");
                KustutaValitudElemendid();
                int nKursor2 = m_nKursor;
                // The text is read once, and every character is turned into an element in order.
                string sLõikelauda = Clipboard.GetText();
                int nKursor = 0;
                for (int r = 0; r < m_arrPARAGRAAF.Count; r++)
                {
                    PARAGRAAF cParagraaf = m_arrPARAGRAAF[r];
                    for (int rr = 0; rr < cParagraaf.m_arrELEMENT.Count; rr++)
                    {
                        if (nKursor == nKursor2)
                        {
                            int nKoht = rr;
                            int nKohtParagraaf = r;
                            PARAGRAAF cParals = cParagraaf;
                            for (int ry = 0; ry < sLõikelauda.Length; ry++)
                            {
                                char cChar = sLõikelauda[ry];
                                // For example, pasting "a\tb" at index 3 inserts an ELMÄRK, an
                                // ELTAB and an ELMÄRK at 3, 4 and 5, and the cursor ends at 6.
                                if (cChar == '\n')
                                {
                                    ELEMENT cElement = cParals.m_arrELEMENT[nKoht];
                                    PARAGRAAF cPlõpp = new PARAGRAAF();
                                    cPlõpp.m_bMurraRida = cParals.m_bMurraRida;
                                    cPlõpp.m_Joondus = cParals.m_Joondus;
                                    cPlõpp.m_arrELEMENT.AddRange(cParals.m_arrELEMENT.GetRange(nKoht, cParals.m_arrELEMENT.Count - nKoht));
                                    cParals.m_arrELEMENT.RemoveRange(nKoht, cParals.m_arrELEMENT.Count - nKoht);
                                    ELENTER cEnter = new ELENTER();
                                    cEnter.m_KIRI = (KIRI)cElement.m_KIRI.Clone();
                                    cEnter.m_nEsiletõst = cElement.m_nEsiletõst;
                                    cEnter.ArvutaSuurus(m_nSuum);
                                    cParals.m_arrELEMENT.Add(cEnter);
                                    m_arrPARAGRAAF.Insert(nKohtParagraaf + 1, cPlõpp);
                                    for (int rrr = m_arrRIDA.Count - 1; rrr >= 0; rrr--)
                                    {
                                        if (m_arrRIDA[rrr].m_PARAGRAAF == cParals)
                                        {
                                            RIDA cRida = new RIDA();
                                            cRida.m_PARAGRAAF = cPlõpp;
                                            m_arrRIDA.Insert(rrr + 1, cRida);
                                            break;
                                        }
                                    }
                                    nKohtParagraaf++;
                                    cParals = cPlõpp;
                                    nKoht = 0;
                                    nKursor2++;
                                }
                                else if (cChar == '\t')
                                {
                                    ELEMENT cElement = cParals.m_arrELEMENT[nKoht];
                                    ELTAB cTab = new ELTAB();
                                    cTab.m_KIRI = (KIRI)cElement.m_KIRI.Clone();
                                    cTab.m_nEsiletõst = cElement.m_nEsiletõst;
                                    cTab.ArvutaSuurus(m_nSuum);
                                    cParals.m_arrELEMENT.Insert(nKoht, cTab);
                                    nKoht++;
                                    nKursor2++;
                                }
                                else
                                {
                                    ELEMENT cElement = cParals.m_arrELEMENT[nKoht];
                                    ELMÄRK cMärk = new ELMÄRK();
                                    cMärk.m_sMärk = cChar;
                                    cMärk.m_KIRI = (KIRI)cElement.m_KIRI.Clone();
                                    cMärk.m_nEsiletõst = cElement.m_nEsiletõst;
                                    // The same per-paste measurement cache as the "NOTE" branch.
                                    if (cChar <= 255)
                                    {
                                        if (bMõõdetud[cChar] == false)
                                        {
                                            cMärk.ArvutaSuurus(m_nSuum);
                                            arrMärk[cChar] = new ELMÄRK();
                                            arrMärk[cChar].m_cSuurus = cMärk.m_cSuurus;
                                            arrMärk[cChar].m_nTõus = cMärk.m_nTõus;
                                            arrMärk[cChar].m_nLaius = cMärk.m_nLaius;
                                            arrMärk[cChar].m_nIndeksKõrgus = cMärk.m_nIndeksKõrgus;
                                            bMõõdetud[cChar] = true;
                                        }
                                        else
                                        {
                                            cMärk.m_cSuurus = arrMärk[cChar].m_cSuurus;
                                            cMärk.m_nTõus = arrMärk[cChar].m_nTõus;
                                            cMärk.m_nLaius = arrMärk[cChar].m_nLaius;
                                            cMärk.m_nIndeksKõrgus = arrMärk[cChar].m_nIndeksKõrgus;
                                        }
                                    }
                                    else
                                    {
                                        cMärk.ArvutaSuurus(m_nSuum);
                                    }
                                    cParals.m_arrELEMENT.Insert(nKoht, cMärk);
                                    nKoht++;
                                    nKursor2++;
                                }
                            }
                            // The cursor goes to the first position after the pasted text.
                            m_nKursor = nKursor2;
                            m_nShiftKursor = m_nKursor;
                            ReastaElemendid();
                            Värskenda(true, true, false, true);
                            KoopiaPluss("Kleepimine");
                            return;
                        }
                        nKursor++;
                    }
                }
            }
            else if (Clipboard.ContainsImage())
            {
                // An image-only clipboard inserts one picture.
                KoopiaMiinus("Kleepimine");
                KustutaValitudElemendid();
                int nKursor2 = m_nKursor;
                int nKursor = 0;
                for (int r = 0; r < m_arrPARAGRAAF.Count; r++)
                {
                    PARAGRAAF cParagraaf = m_arrPARAGRAAF[r];
                    for (int rr = 0; rr < cParagraaf.m_arrELEMENT.Count; rr++)
                    {
                        // The picture goes before the element at the cursor. The next element
                        // walked is the one it was inserted before, whose count no longer matches,
                        // so only one picture is inserted.
                        if (nKursor == nKursor2)
                        {
                            // The clipboard image is drawn into a new Bitmap, so the element keeps
                            // its own copy.
                            Bitmap pilt1 = (Bitmap)Clipboard.GetImage();
                            Bitmap pilt2 = new Bitmap(pilt1.Width, pilt1.Height);
                            Graphics g = Graphics.FromImage(pilt2);
                            g.DrawImage(pilt1, new Point(0, 0));
                            g.Dispose();
                            pilt1.Dispose();
                            ELEMENT cElement = cParagraaf.m_arrELEMENT[rr];
                            ELPILT cPilt = new ELPILT();
                            cPilt.m_bmKujutis = pilt2;
                            cPilt.m_KIRI = (KIRI)cElement.m_KIRI.Clone();
                            cPilt.m_nEsiletõst = cElement.m_nEsiletõst;
                            cPilt.ArvutaSuurus(m_nSuum);
                            cParagraaf.m_arrELEMENT.Insert(rr, cPilt);
                        }
                        nKursor++;
                    }
                }
                // The cursor stays on the new picture, and the anchor goes one past it. For
                // example, pasting at 4 leaves the picture at 4 with the selection 4 to 5, so the
                // picture ends up selected.
                nKursor2++;
                m_nShiftKursor = nKursor2;
                ReastaElemendid();
                // bBlokeeriKursor true keeps the anchor one past the picture rather than
                // collapsing it onto the cursor.
                Värskenda(true, true, false, true);
                KoopiaPluss("Kleepimine");
            }
        }
        /// <summary>
        /// This returns the element at the smaller end of the selection, or null when the index is
        /// past the end.
        /// </summary>
        public ELEMENT TooValitudElement()
        {
            // The smaller end is used, so with a selection the result is its first element and
            // without one the element at the cursor.
            int n = m_nKursor < m_nShiftKursor ? m_nKursor : m_nShiftKursor;
            int nKursor = 0;
            for (int r = 0; r < m_arrPARAGRAAF.Count; r++)
            {
                PARAGRAAF cParagraaf = m_arrPARAGRAAF[r];
                for (int rr = 0; rr < cParagraaf.m_arrELEMENT.Count; rr++)
                {
                    if (nKursor == n)
                    {
                        return cParagraaf.m_arrELEMENT[rr];
                    }
                    nKursor++;
                }
            }
            return null;
        }
        /// <summary>
        /// Maps a global index to its element by counting through the paragraphs. Returns null when
        /// the index is past the end.
        /// </summary>
        private ELEMENT TooElement(int nIndeks)
        {
            int nKursor = 0;
            for (int r = 0; r < m_arrPARAGRAAF.Count; r++)
            {
                PARAGRAAF cParagraaf = m_arrPARAGRAAF[r];
                for (int rr = 0; rr < cParagraaf.m_arrELEMENT.Count; rr++)
                {
                    if (nKursor == nIndeks)
                    {
                        return cParagraaf.m_arrELEMENT[rr];
                    }
                    nKursor++;
                }
            }
            return null;
        }
        /// <summary>
        /// Returns the paragraph holding the selection's smaller end, or null when that index is
        /// past the end. VormindaParagraaf uses it to prefill its dialog.
        /// </summary>
        private PARAGRAAF TooValitudParagraaf()
        {
            int n = m_nKursor < m_nShiftKursor ? m_nKursor : m_nShiftKursor;
            int nKursor = 0;
            for (int r = 0; r < m_arrPARAGRAAF.Count; r++)
            {
                PARAGRAAF cParagraaf = m_arrPARAGRAAF[r];
                for (int rr = 0; rr < cParagraaf.m_arrELEMENT.Count; rr++)
                {
                    if (nKursor == n)
                    {
                        return cParagraaf;
                    }
                    nKursor++;
                }
            }
            return null;
        }
        /// <summary>
        /// This returns the row holding the cursor, or 0 if the cursor is past the last element.
        /// </summary>
        private int TooValitudElemendiRida()
        {
            // This counts through rows, not paragraphs, because the result is a row number in
            // m_arrRIDA.
            int nKursor = 0;
            for (int r = 0; r < m_arrRIDA.Count; r++)
            {
                RIDA cRida = m_arrRIDA[r];
                for (int rr = 0; rr < cRida.m_arrELEMENT.Count; rr++)
                {
                    if (nKursor == m_nKursor)
                    {
                        return r;
                    }
                    nKursor++;
                }
            }
            return 0;
        }
        public void LõikelaudLõika()
        {
            // With no selection nothing is cut and the clipboard is left unchanged.
            if (m_nKursor != m_nShiftKursor)
            {
                // The copy runs before the delete, so the clipboard receives the elements before
                // they are removed.
                KopeeriLõikelauda();
                // The deletion goes through KustutaElement, so it joins a typing burst like other
                // deletes.
                KustutaValitudElemendid();
            }
        }
        /// <summary>
        /// This returns the half-open range that formatting acts on. With no selection it becomes
        /// the word around the cursor within its row, bounded by a space or tab on each side.
        /// </summary>
        private void TooValitudIndeksid(out int n1, out int n2)
        {
            if (m_nKursor != m_nShiftKursor)
            {
                // A real selection is returned as is, put in order.
                n1 = m_nKursor < m_nShiftKursor ? m_nKursor : m_nShiftKursor;
                n2 = m_nKursor > m_nShiftKursor ? m_nKursor : m_nShiftKursor;
            }
            else
            {
                // If the cursor matches no element, both ends stay 0 and the range is empty.
                n1 = 0;
                n2 = 0;
                int nKursor = 0;
                for (int r = 0; r < m_arrRIDA.Count; r++)
                {
                    RIDA cRida = m_arrRIDA[r];
                    // nUus holds the global index of the row's first element, so the row-local
                    // positions j and k turn into global ends.
                    int nUus = nKursor;
                    for (int rr = 0; rr < cRida.m_arrELEMENT.Count; rr++)
                    {
                        // For example, a row "ab cd¶" starting at 0 with the cursor on 'c' (3)
                        // gives n1 = 3, after the space at 2, and n2 = 5, on the ¶, so "cd" is
                        // covered.
                        if (m_nKursor == nKursor)
                        {
                            // Without a separator to the left, the word starts at the row's first
                            // element.
                            n1 = nUus;
                            for (int j = rr - 1; j >= 0; j--)
                            {
                                ELEMENT cElement = cRida.m_arrELEMENT[j];
                                // && binds tighter than ||, so this reads as a space character or
                                // any tab. A tab counts as a word break here.
                                if (cElement.GetType() == typeof(ELMÄRK) && (cElement as ELMÄRK).m_sMärk == ' ' || cElement.GetType() == typeof(ELTAB))
                                {
                                    n1 = nUus + j + 1;
                                    break;
                                }
                            }
                            // Without a separator to the right, the word runs to the row's last
                            // element, which is itself excluded by the half-open range.
                            n2 = nUus + cRida.m_arrELEMENT.Count - 1;
                            // The scan to the right starts just after the cursor, so a cursor on a
                            // separator gives a range ending at the next separator.
                            for (int k = rr + 1; k < cRida.m_arrELEMENT.Count; k++)
                            {
                                ELEMENT cElement = cRida.m_arrELEMENT[k];
                                if (cElement.GetType() == typeof(ELMÄRK) && (cElement as ELMÄRK).m_sMärk == ' ' || cElement.GetType() == typeof(ELTAB))
                                {
                                    // n2 is the separator's own index. Under the half-open range
                                    // the separator is not covered.
                                    n2 = nUus + k;
                                    break;
                                }
                            }
                        }
                        nKursor++;
                    }
                }
            }
        }
        private void SätiKiri(KIRI kiri)
        {
            // The snapshot is taken before the range is computed, so undo returns the fonts and
            // the cursor as they were before the dialog.
            KoopiaMiinus("Vormindamine");
            int nAlgus, nLõpp;
            // With no selection the font goes to the word around the cursor.
            TooValitudIndeksid(out nAlgus, out nLõpp);
            int nKursor = 0;
            for (int r = 0; r < m_arrPARAGRAAF.Count; r++)
            {
                PARAGRAAF cParagraaf = m_arrPARAGRAAF[r];
                for (int rr = 0; rr < cParagraaf.m_arrELEMENT.Count; rr++)
                {
                    if (nAlgus <= nKursor && nLõpp > nKursor)
                    {
                        ELEMENT cElement = cParagraaf.m_arrELEMENT[rr];
                        // Each element in the range is given its own Clone of the dialog's KIRI.
                        cElement.m_KIRI = (KIRI)kiri.Clone();
                        // Characters, enters and tabs are remeasured for the new font. Pictures
                        // receive the KIRI but keep their measured size.
                        if (cElement.GetType() == typeof(ELMÄRK))
                        {
                            ((ELMÄRK)cElement).ArvutaSuurus(m_nSuum);
                        }
                        else if (cElement.GetType() == typeof(ELENTER))
                        {
                            ((ELENTER)cElement).ArvutaSuurus(m_nSuum);
                        }
                        else if (cElement.GetType() == typeof(ELTAB))
                        {
                            ((ELTAB)cElement).ArvutaSuurus(m_nSuum);
                        }
                    }
                    nKursor++;
                }
            }
            // All paragraphs are laid out again, since the range can span several paragraphs.
            ReastaElemendid();
            // bBlokeeriKursor true keeps any selection visible after formatting.
            Värskenda(true, true, false, true);
            KoopiaPluss("Vormindamine");
        }
        /// <summary>
        /// Sets the alignment and the wrap flag on every paragraph touched by the range. A
        /// paragraph is visited once per element, and each visit writes the same values.
        /// </summary>
        private void SätiParagraaf(PARAGRAAF.HoriJoondus Joondus, bool bMurraRida)
        {
            KoopiaMiinus("Vormindamine");
            int nAlgus, nLõpp;
            TooValitudIndeksid(out nAlgus, out nLõpp);
            int nKursor = 0;
            for (int r = 0; r < m_arrPARAGRAAF.Count; r++)
            {
                PARAGRAAF cParagraaf = m_arrPARAGRAAF[r];
                for (int rr = 0; rr < cParagraaf.m_arrELEMENT.Count; rr++)
                {
                    // Paragraph settings use an inclusive end, so a collapsed range still reaches
                    // the paragraph holding the cursor.
                    if (nAlgus <= nKursor && nLõpp >= nKursor)
                    {
                        cParagraaf.m_Joondus = Joondus;
                        cParagraaf.m_bMurraRida = bMurraRida;
                    }
                    nKursor++;
                }
            }
            ReastaElemendid();
            Värskenda(true, true, false, true);
            KoopiaPluss("Vormindamine");
        }
        /// <summary>
        /// The same range rule as the private overload, but only the alignment changes. The wrap
        /// flag is left as it was.
        /// </summary>
        public void SätiParagraaf(PARAGRAAF.HoriJoondus Joondus)
        {
            KoopiaMiinus("Vormindamine");
            int nAlgus, nLõpp;
            TooValitudIndeksid(out nAlgus, out nLõpp);
            int nKursor = 0;
            for (int r = 0; r < m_arrPARAGRAAF.Count; r++)
            {
                PARAGRAAF cParagraaf = m_arrPARAGRAAF[r];
                for (int rr = 0; rr < cParagraaf.m_arrELEMENT.Count; rr++)
                {
                    if (nAlgus <= nKursor && nLõpp >= nKursor)
                    {
                        cParagraaf.m_Joondus = Joondus;
                    }
                    nKursor++;
                }
            }
            ReastaElemendid();
            Värskenda(true, true, false, true);
            KoopiaPluss("Vormindamine");
        }
        /// <summary>
        /// Always asks for a name, even when the document already has one. Cancelling writes
        /// nothing and changes no state.
        /// </summary>
        public void SalvestaNimega()
        {
            SaveFileDialog cSave = new SaveFileDialog();
            cSave.Title = "Salvesta";
            cSave.Filter = "CNotepad failid|*.not|Kõik failid|*.*";
            cSave.FilterIndex = 1;
            if (cSave.ShowDialog() == DialogResult.OK)
            {
                Salvesta(cSave.FileName);
            }
            cSave.Dispose();
        }
        public void Salvesta()
        {
            // An empty name means the document has not been saved or opened under a name, so the
            // user is asked. Cancelling leaves it unsaved.
            if (m_strFailinimi == "")
            {
                SaveFileDialog cSave = new SaveFileDialog();
                cSave.Title = "Salvesta";
                cSave.Filter = "CNotepad failid|*.not|Kõik failid|*.*";
                cSave.FilterIndex = 1;
                if (cSave.ShowDialog() == DialogResult.OK)
                {
                    Salvesta(cSave.FileName);
                }
                cSave.Dispose();
            }
            else
                Salvesta(m_strFailinimi);
        }
        public void AvaFailist( string strFailinimi)
        {
            // The file's byte length is the denominator of the progress value. Reading it also
            // fails at this point if the file is missing.
            FileInfo cInfo = new FileInfo(strFailinimi);
            long nSuurus = cInfo.Length;
            long nLoetud = 0;
            // Valmistame ette lehe edenemise riba;
            ToolStripProgressBar cTööriba = m_cDokument.m_cRaam.m_cProgress;
            cTööriba.Maximum = 100;
            cTööriba.Minimum = 0;
            cTööriba.Visible = true;
            m_cDokument.m_cRaam.m_cInfoPealdis.Text = "Dokumendi avamine";
            m_cDokument.m_cRaam.m_cInfoPealdis.Invalidate();
            // Update repaints the status strip at once, since the loop below does not return to
            // the message loop until it ends.
            m_cDokument.m_cRaam.m_cOlekuriba.Update();
            // Kustutame andmed ja avame faili
            m_arrPARAGRAAF.Clear();
            m_arrRIDA.Clear();
            m_strFailinimi = strFailinimi;
            // For example, "C:\docs\a.not" gives "a.not". A path without a backslash makes
            // LastIndexOf return -1, so the whole path becomes the title.
            m_strTiitel = strFailinimi.Substring(strFailinimi.LastIndexOf('\\') + 1);
            m_cDokument.Text = m_strTiitel;
            PARAGRAAF cParagraaf = null;
            KIRI cKiri = null;
            // The highlight carried forward by the parser until a highlight record changes it.
            int nEsiletõst = 0;
            // The unparsed text. Each chunk is appended here and complete records are cut from its
            // front.
            string sLoetud = "";
            // A cache of measured characters for this load, keyed by character code and KIRI, as
            // in Suumi.
            List<ELMÄRK> arrMärgid = new List<ELMÄRK>();
            // StreamReader uses its default encoding, and Salvesta writes with StreamWriter's
            // default, so the two match.
            using (StreamReader cReader = new StreamReader(strFailinimi))
            {
                char[] tekst = null;
                while (cReader.Peek() >= 0)
                {
                    // A new buffer is made for each chunk, and all 1024 slots are appended. After
                    // a short final read, the unused '\0' slots reach the parser, where they match
                    // no record and are stepped over by the fallback branch.
                    tekst = new char[1024];
                    int nArv = cReader.Read(tekst, 0, tekst.Length);
                    sLoetud += new string(tekst);
                    // n is the scan position in sLoetud. It starts at the front for each chunk
                    // because consumed records are cut away.
                    int n = 0;
                    // The header check runs only on the first chunk, while nLoetud is still 0. A
                    // file shorter than the twelve-character "CNOTEPAD1000" tag, or one with a
                    // different tag, gets a fresh single-enter document so the box never holds
                    // zero paragraphs.
                    if ((nLoetud == 0 && sLoetud.Length >= 12 && sLoetud.Substring(0, 12) != "CNOTEPAD1000") || (nLoetud == 0 && sLoetud.Length < 12))
                    {
                        LooEnter();
                        // The document is not that file, so Salvesta asks for a name.
                        m_strFailinimi = "";
                        MessageBox.Show("Failiformaat ei sobi!");
                        break;
                    }
                    // Edeneme
                    nLoetud += nArv;
                    // Progress is characters read over the file length in bytes. For example, 2048
                    // of 4096 gives 50.
                    cTööriba.Value = (int)(100 * nLoetud / nSuurus);
                    cTööriba.Invalidate();
                    // This loop consumes complete tokens from the front of sLoetud. A token whose
                    // closing delimiter or fixed-length tail has not arrived yet fails its guard,
                    // the scan runs to the end and breaks, and the partial token stays in sLoetud
                    // until the next 1024-character chunk is appended.
                    while (true)
                    {
                        // An empty buffer ends parsing of this chunk, so sLoetud[n] is never read
                        // on an empty string.
                        if (sLoetud == "")
                        {
                            break;
                        }
                        // A font record is the text between \x0008 and \x000E, handed to
                        // KIRI.TooSõnest. Every element read after it takes a clone of this KIRI
                        // until the next record.
                        if (sLoetud[n] == '\x0008' && sLoetud.IndexOf('\x000E', n) != -1)
                        {
                            string sKiri = sLoetud.Substring(n + 1, sLoetud.IndexOf('\x000E', n + 1) - (n + 1));
                            cKiri = new KIRI();
                            cKiri.TooSõnest(sKiri);
                            sLoetud = sLoetud.Substring(sLoetud.IndexOf('\x000E', n + 1) + 1);
                            n = 0;
                        }
                        else if (sLoetud[n] == '\x000B' && sLoetud.IndexOf('\x000C', n) != -1)
                        {
                            string sPilt = sLoetud.Substring(n + 1, sLoetud.IndexOf('\x000C', n + 1) - (n + 1));
                            nEsiletõst = int.Parse(sPilt);
                            sLoetud = sLoetud.Substring(sLoetud.IndexOf('\x000C', n + 1) + 1);
                            n = 0;
                        }
                        else if (sLoetud[n] == '\x0001' && (n + 3) <= sLoetud.Length)
                        {
                            if (cParagraaf != null)
                            {
                                m_arrPARAGRAAF.Add(cParagraaf);
                            }
                            cParagraaf = new PARAGRAAF();
                            // Only one character is taken for the alignment, so this works only
                            // while every HoriJoondus value written by Salvesta has a single
                            // decimal digit.
                            cParagraaf.m_Joondus = (PARAGRAAF.HoriJoondus)Enum.Parse(typeof(PARAGRAAF.HoriJoondus), sLoetud.Substring(n + 1, 1));
                            // Any character other than '1' turns wrapping off.
                            cParagraaf.m_bMurraRida = sLoetud.Substring(n + 2, 1) == "1";
                            sLoetud = sLoetud.Substring(n + 3);
                            n = 0;
                        }
                        // märk
                        else if (sLoetud[n] == '\x0002' && (n + 6) <= sLoetud.Length)
                        {
                            ELMÄRK cMärk = new ELMÄRK();
                            cMärk.m_sMärk = (char)int.Parse(sLoetud.Substring(n + 1, 5));
                            // The current KIRI is cloned per element. A character record before
                            // any font record leaves cKiri null.
                            cMärk.m_KIRI = (KIRI)cKiri.Clone();
                            cMärk.m_nEsiletõst = nEsiletõst;
                            // Otsime, kas selle märgi suurus on juba mõõdetud.
                            bool bLeiti = false;
                            // The cache is searched in full without stopping at the first hit.
                            // Every hit has the same code and KIRI, so later hits copy the same
                            // values.
                            for (int rr = 0; rr < arrMärgid.Count; rr++)
                            {
                                ELMÄRK cTemp = arrMärgid[rr];
                                if (cTemp.m_sMärk == cMärk.m_sMärk && cTemp.m_KIRI.Võrdle(cMärk.m_KIRI))
                                {
                                    cMärk.m_cSuurus = cTemp.m_cSuurus;
                                    cMärk.m_nLaius = cTemp.m_nLaius;
                                    cMärk.m_nTõus = cTemp.m_nTõus;
                                    cMärk.m_nIndeksKõrgus = cTemp.m_nIndeksKõrgus;
                                    bLeiti = true;
                                }
                            }
                            if (bLeiti == false)
                            {
                                cMärk.ArvutaSuurus(m_nSuum);
                                // A newly measured character is added to the cache, so each code
                                // and font pair is measured once per load.
                                arrMärgid.Add(cMärk);
                            }
                            cParagraaf.m_arrELEMENT.Add(cMärk);
                            sLoetud = sLoetud.Substring(n + 6);
                            n = 0;
                        }
                        // enter
                        else if (sLoetud[n] == '\x0003')
                        {
                            ELENTER cEnter = new ELENTER();
                            cEnter.m_KIRI = (KIRI)cKiri.Clone();
                            cEnter.ArvutaSuurus(m_nSuum);
                            cEnter.m_nEsiletõst = nEsiletõst;
                            cParagraaf.m_arrELEMENT.Add(cEnter);
                            sLoetud = sLoetud.Substring(n + 1);
                            n = 0;
                        }
                        // tab
                        else if (sLoetud[n] == '\x0004')
                        {
                            ELTAB cTab = new ELTAB();
                            cTab.m_KIRI = (KIRI)cKiri.Clone();
                            cTab.ArvutaSuurus(m_nSuum);
                            cTab.m_nEsiletõst = nEsiletõst;
                            cParagraaf.m_arrELEMENT.Add(cTab);
                            sLoetud = sLoetud.Substring(n + 1);
                            n = 0;
                        }
                        // pilt
                        else if (sLoetud[n] == '\x0005' && sLoetud.IndexOf('\x0006', n) != -1)
                        {
                            ELPILT cPilt = new ELPILT();
                            string sPilt = sLoetud.Substring(n + 1, sLoetud.IndexOf('\x0006', n + 1) - (n + 1));
                            byte[] aBaidid = Convert.FromBase64String(sPilt);
                            MemoryStream ms = new System.IO.MemoryStream(aBaidid, 0, aBaidid.Length);
                            ms.Write(aBaidid, 0, aBaidid.Length);
                            System.Drawing.Image img = System.Drawing.Image.FromStream(ms, true);
                            // The image is drawn into a new Bitmap so that the stream and the
                            // decoded image can both be disposed. An Image made with FromStream
                            // needs its stream to stay open.
                            System.Drawing.Bitmap pilt = new System.Drawing.Bitmap(img.Width, img.Height);
                            System.Drawing.Graphics gr = System.Drawing.Graphics.FromImage(pilt);
                            gr.DrawImage(img, new Point(0, 0));
                            gr.Dispose();
                            img.Dispose();
                            ms.Dispose();
                            cPilt.m_bmKujutis = pilt;
                            cPilt.m_KIRI = (KIRI)cKiri.Clone();
                            cPilt.ArvutaSuurus(m_nSuum);
                            cPilt.m_nEsiletõst = nEsiletõst;
                            cParagraaf.m_arrELEMENT.Add(cPilt);
                            // The buffer is cut after the closing \x0006, and the scan restarts at
                            // the front.
                            sLoetud = sLoetud.Substring(sLoetud.IndexOf('\x0006', n + 1) + 1);
                            n = 0;
                        }
                        else
                        {
                            // A character that starts no complete record moves the scan forward by
                            // one. At the last character the loop breaks to wait for the next
                            // chunk.
                            if (n == sLoetud.Length - 1)
                            {
                                break;
                            }
                            n++;
                        }
                    }
                }
            }
            // The last paragraph has no following paragraph record to push it, so it is added
            // here.
            if (cParagraaf != null)
            {
                m_arrPARAGRAAF.Add(cParagraaf);
            }
            // Täidame RIDADE massiivi PARAGRAAFIDega
            for (int r = 0; r < m_arrPARAGRAAF.Count; r++)
            {
                RIDA cRida = new RIDA();
                cRida.m_PARAGRAAF = m_arrPARAGRAAF[r];
                m_arrRIDA.Add(cRida);
            }
            ReastaElemendid();
            // bMuutus false, so opening a file does not mark the document as unsaved.
            Värskenda(true, false, false, false);
            Focus();
            // The progress bar is hidden again after loading, and after a rejected header too.
            cTööriba.Visible = false;
        }
        private void Salvesta(string strFailinimi)
        {
            // StreamWriter overwrites an existing file. The using block flushes and closes it even
            // if writing throws.
            using (StreamWriter cWriter = new StreamWriter(strFailinimi))
            {
                // The format tag must be the very first text in the file, because AvaFailist
                // compares the first twelve characters with it.
                cWriter.Write("CNOTEPAD1000");
                // Saving shows the same progress bar and status text as loading, with the save
                // message.
                ToolStripProgressBar cTööriba = m_cDokument.m_cRaam.m_cProgress;
                cTööriba.Maximum = 100;
                cTööriba.Minimum = 0;
                cTööriba.Visible = true;
                m_cDokument.m_cRaam.m_cInfoPealdis.Text = "Dokumendi salvestamine";
                m_cDokument.m_cRaam.m_cInfoPealdis.Invalidate();
                m_cDokument.m_cRaam.m_cOlekuriba.Update();
                KIRI cKiri = null;
                // The highlight starts at -1 and the font at null so that the first element always
                // writes both records. The loader has no default KIRI, so the first character
                // needs a preceding font record.
                int nEsiletõst = -1;
                for (int r = 0; r < m_arrPARAGRAAF.Count; r++)
                {
                    // Edeneme
                    cTööriba.Value = m_arrPARAGRAAF.Count > 1 ? (100 * r) / (m_arrPARAGRAAF.Count - 1) : 100;
                    cTööriba.Invalidate();
                    PARAGRAAF cParagraaf = m_arrPARAGRAAF[r];
                    // Each paragraph begins with its three-character record: \x0001, the alignment
                    // value, and the wrap flag as '1' or '0'.
                    cWriter.Write(((char)1).ToString());
                    // The alignment is written as its integer value, one digit per the loader's
                    // expectation.
                    cWriter.Write(((int)cParagraaf.m_Joondus).ToString());
                    cWriter.Write(cParagraaf.m_bMurraRida ? "1" : "0");
                    for (int rr = 0; rr < cParagraaf.m_arrELEMENT.Count; rr++)
                    {
                        ELEMENT cElement = cParagraaf.m_arrELEMENT[rr];
                        // A font record is written only when the KIRI differs from the last one
                        // written. A run of same-font characters therefore costs one record, and
                        // the loader carries it forward.
                        if (cKiri == null || cKiri.Võrdle(cElement.m_KIRI) == false)
                        {
                            cKiri = (KIRI)cElement.m_KIRI.Clone();
                            // A clone is kept as the last font written, so later elements are
                            // compared against it.
                            cWriter.Write(cKiri.TooSõne());
                        }
                        // A highlight record, the value between \x000B and \x000C, is written only
                        // when the value changes. Starting from -1 forces one before the first
                        // element.
                        if (nEsiletõst != cElement.m_nEsiletõst)
                        {
                            nEsiletõst = cElement.m_nEsiletõst;
                            cWriter.Write(((char)11).ToString());
                            cWriter.Write(nEsiletõst.ToString());
                            cWriter.Write(((char)12).ToString());
                        }
                        if (cElement.GetType() == typeof(ELMÄRK))
                        {
                            cWriter.Write(((char)2).ToString());
                            ELMÄRK cMärk = (ELMÄRK)cElement;
                            int nMärgiKood = cMärk.m_sMärk;
                            // The code is left-padded with '0' to five digits, matching the fixed
                            // six-character record the loader reads.
                            cWriter.Write(new string('0', 5 - nMärgiKood.ToString().Length) + nMärgiKood.ToString());
                        }
                        else if (cElement.GetType() == typeof(ELENTER))
                        {
                            cWriter.Write(((char)3).ToString());
                        }
                        else if (cElement.GetType() == typeof(ELTAB))
                        {
                            // Tabs and enters are single-character records with no payload.
                            cWriter.Write(((char)4).ToString());
                        }
                        else if (cElement.GetType() == typeof(ELPILT))
                        {
                            cWriter.Write(((char)5).ToString());
                            ELPILT cPilt = (ELPILT)cElement;
                            System.IO.MemoryStream ms = new System.IO.MemoryStream();
                            // Pictures are saved as PNG bytes and written as Base64 text, which
                            // contains none of the control characters used as delimiters.
                            cPilt.m_bmKujutis.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                            cWriter.Write(Convert.ToBase64String(ms.ToArray()));
                            cWriter.Write(((char)6).ToString());
                        }
                    }
                }
                // The progress bar is hidden inside the using block, before the writer is closed.
                cTööriba.Visible = false;
            }
            // The name, title and saved flag are updated only after the writer is closed, so they
            // reflect a completed write.
            m_strFailinimi = strFailinimi;
            m_strTiitel = strFailinimi.Substring(strFailinimi.LastIndexOf('\\') + 1);
            m_cDokument.Text = m_strTiitel;
            m_bSalvestatud = true;
            // The refresh uses no bMuutus, so it does not undo the saved flag just set. It does
            // not scroll to the cursor.
            Värskenda(false, true, false);
            // Focus goes back to the text box after the save dialog.
            this.Focus();
        }
        // Kui pole tagasivõtmist, mida saaks veel tagasivõtmiseks kasutada, ära muuda miskit.
        public void TagasiVõtma()
        {
            // An open typing burst is closed first, so the undo below reverts the whole burst,
            // including the keystrokes just typed.
            LõpetaKirjutamine();
            if (m_arrTAGASIVÕTMApluss.Count > 0)
            {
                // The top undo pair is pushed onto the redo lists before it is removed from the
                // undo lists. The redo lists are capped the same way.
                if (m_arrUUESTITEGEMApluss.Count == m_nMaksKoopia)
                {
                    m_arrUUESTITEGEMApluss.RemoveAt(0);
                }
                // Each list entry is wrapped in a new KOOPIA before being pushed to the redo list.
                m_arrUUESTITEGEMApluss.Add(new KOOPIA(m_arrTAGASIVÕTMApluss[m_arrTAGASIVÕTMApluss.Count - 1]));
                if (m_arrUUESTITEGEMAmiinus.Count == m_nMaksKoopia)
                {
                    m_arrUUESTITEGEMAmiinus.RemoveAt(0);
                }
                m_arrUUESTITEGEMAmiinus.Add(new KOOPIA(m_arrTAGASIVÕTMAmiinus[m_arrTAGASIVÕTMAmiinus.Count - 1]));
                // UuendaDokument rewrites the paragraphs, rows and both cursors in place, so
                // layout must be redone immediately after.
                m_arrTAGASIVÕTMAmiinus[m_arrTAGASIVÕTMAmiinus.Count - 1].UuendaDokument(m_arrPARAGRAAF, m_arrRIDA, m_nSuum, ref m_nKursor, ref m_nShiftKursor);
                ReastaElemendid();
                // The top undo pair is removed from both lists together, keeping them the same
                // length.
                m_arrTAGASIVÕTMApluss.RemoveAt(m_arrTAGASIVÕTMApluss.Count - 1);
                m_arrTAGASIVÕTMAmiinus.RemoveAt(m_arrTAGASIVÕTMAmiinus.Count - 1);
                // bMuutus true marks the document as unsaved after an undo.
                Värskenda(true, true, false, true);
            }
        }
        /// <summary>
        /// Redo restores the after snapshot of the top redo pair and moves that pair back onto the
        /// undo lists, respecting the same 99-entry cap.
        /// </summary>
        public void UuestiTegema()
        {
            // A burst still open is closed first. Its KoopiaPluss does not clear the redo lists,
            // so redo stays available.
            LõpetaKirjutamine();
            if (m_arrUUESTITEGEMApluss.Count > 0)
            {
                if (m_arrTAGASIVÕTMApluss.Count == m_nMaksKoopia)
                {
                    m_arrTAGASIVÕTMApluss.RemoveAt(0);
                }
                // The pair moves back onto the undo lists in the same order TagasiVõtma took it
                // off: after snapshot first, then before snapshot.
                m_arrTAGASIVÕTMApluss.Add(new KOOPIA(m_arrUUESTITEGEMApluss[m_arrUUESTITEGEMApluss.Count - 1]));
                if (m_arrTAGASIVÕTMAmiinus.Count == m_nMaksKoopia)
                {
                    m_arrTAGASIVÕTMAmiinus.RemoveAt(0);
                }
                m_arrTAGASIVÕTMAmiinus.Add(new KOOPIA(m_arrUUESTITEGEMAmiinus[m_arrUUESTITEGEMAmiinus.Count - 1]));
                // The after snapshot is the state to return to. UuendaDokument sets both cursor
                // ends through the ref arguments.
                m_arrUUESTITEGEMApluss[m_arrUUESTITEGEMApluss.Count - 1].UuendaDokument(m_arrPARAGRAAF, m_arrRIDA, m_nSuum, ref m_nKursor, ref m_nShiftKursor);
                ReastaElemendid();
                m_arrUUESTITEGEMApluss.RemoveAt(m_arrUUESTITEGEMApluss.Count - 1);
                m_arrUUESTITEGEMAmiinus.RemoveAt(m_arrUUESTITEGEMAmiinus.Count - 1);
                // Redo does not pass bMuutus, so the unsaved flag is set explicitly here instead.
                Värskenda(true, true, false);
                m_bSalvestatud = false;
            }
        }
        /// <summary>
        /// Sets the highlight value on every element in the range, or on the word at the cursor
        /// when nothing is selected.
        /// </summary>
        public void VormindaEsiletõst(int nVärv)
        {
            KoopiaMiinus("Vormindamine");
            int nAlgus, nLõpp;
            TooValitudIndeksid(out nAlgus, out nLõpp);
            int nKursor = 0;
            for (int r = 0; r < m_arrPARAGRAAF.Count; r++)
            {
                PARAGRAAF cParagraaf = m_arrPARAGRAAF[r];
                for (int rr = 0; rr < cParagraaf.m_arrELEMENT.Count; rr++)
                {
                    if (nAlgus <= nKursor && nLõpp > nKursor)
                    {
                        ELEMENT cElement = cParagraaf.m_arrELEMENT[rr];
                        // Characters, enters and tabs are remeasured after the change. Pictures
                        // take the value without remeasuring.
                        cElement.m_nEsiletõst = nVärv;
                        if (cElement.GetType() == typeof(ELMÄRK))
                        {
                            ((ELMÄRK)cElement).ArvutaSuurus(m_nSuum);
                        }
                        else if (cElement.GetType() == typeof(ELENTER))
                        {
                            ((ELENTER)cElement).ArvutaSuurus(m_nSuum);
                        }
                        else if (cElement.GetType() == typeof(ELTAB))
                        {
                            ((ELTAB)cElement).ArvutaSuurus(m_nSuum);
                        }
                    }
                    nKursor++;
                }
            }
            ReastaElemendid();
            Värskenda(true, true, false, true);
            KoopiaPluss("Vormindamine");
            // Focus goes back to the text box after a toolbar or menu command.
            Focus();
        }
        /// <summary>
        /// Changes only the colour field of each element's KIRI, leaving its other font settings as
        /// they are.
        /// </summary>
        public void VormindaKirjavärv(int nVärv)
        {
            KoopiaMiinus("Vormindamine");
            int nAlgus, nLõpp;
            TooValitudIndeksid(out nAlgus, out nLõpp);
            int nKursor = 0;
            for (int r = 0; r < m_arrPARAGRAAF.Count; r++)
            {
                PARAGRAAF cParagraaf = m_arrPARAGRAAF[r];
                for (int rr = 0; rr < cParagraaf.m_arrELEMENT.Count; rr++)
                {
                    if (nAlgus <= nKursor && nLõpp > nKursor)
                    {
                        ELEMENT cElement = cParagraaf.m_arrELEMENT[rr];
                        // Unlike SätiKiri, this writes the field on the element's own KIRI instead
                        // of giving it a new one.
                        cElement.m_KIRI.m_nKirjavärv = nVärv;
                        if (cElement.GetType() == typeof(ELMÄRK))
                        {
                            ((ELMÄRK)cElement).ArvutaSuurus(m_nSuum);
                        }
                        else if (cElement.GetType() == typeof(ELENTER))
                        {
                            ((ELENTER)cElement).ArvutaSuurus(m_nSuum);
                        }
                        else if (cElement.GetType() == typeof(ELTAB))
                        {
                            ((ELTAB)cElement).ArvutaSuurus(m_nSuum);
                        }
                    }
                    nKursor++;
                }
            }
            ReastaElemendid();
            Värskenda(true, true, false, true);
            KoopiaPluss("Vormindamine");
            Focus();
        }
        /// <summary>
        /// Changes only the font name in each element's KIRI. The other settings stay as they are.
        /// </summary>
        public void VormindaKirjatüüp(string strKirjatüüp)
        {
            KoopiaMiinus("Vormindamine");
            int nAlgus, nLõpp;
            TooValitudIndeksid(out nAlgus, out nLõpp);
            int nKursor = 0;
            for (int r = 0; r < m_arrPARAGRAAF.Count; r++)
            {
                PARAGRAAF cParagraaf = m_arrPARAGRAAF[r];
                for (int rr = 0; rr < cParagraaf.m_arrELEMENT.Count; rr++)
                {
                    if (nAlgus <= nKursor && nLõpp > nKursor)
                    {
                        ELEMENT cElement = cParagraaf.m_arrELEMENT[rr];
                        // The typeface is written straight into the element's own KIRI, and the
                        // element is then remeasured.
                        cElement.m_KIRI.m_strKirjatüüp = strKirjatüüp;
                        if (cElement.GetType() == typeof(ELMÄRK))
                        {
                            ((ELMÄRK)cElement).ArvutaSuurus(m_nSuum);
                        }
                        else if (cElement.GetType() == typeof(ELENTER))
                        {
                            ((ELENTER)cElement).ArvutaSuurus(m_nSuum);
                        }
                        else if (cElement.GetType() == typeof(ELTAB))
                        {
                            ((ELTAB)cElement).ArvutaSuurus(m_nSuum);
                        }
                    }
                    nKursor++;
                }
            }
            ReastaElemendid();
            Värskenda(true, true, false, true);
            KoopiaPluss("Vormindamine");
            Focus();
        }
        /// <summary>
        /// The size must parse as an integer from 1 to 1024. Anything else shows a message before
        /// any snapshot is taken, so no empty undo step is recorded.
        /// </summary>
        public void VormindaKirjasuurus(string strKirjasuurus)
        {
            int nKirjasuurus = 0;
            try
            {
                // int.Parse throws on text that is not an integer or is out of range for int. The
                // catch below then shows the message and returns.
                nKirjasuurus = int.Parse(strKirjasuurus);
                if (nKirjasuurus < 1 || nKirjasuurus > 1024)
                {
                    MessageBox.Show("Kirjasuurus 1 - 1024!");
                    return;
                }
            }
            catch
            {
                MessageBox.Show("Täisarv reguleerib!");
                return;
            }
            // The snapshot is taken only after the size is accepted.
            KoopiaMiinus("Vormindamine");
            int nAlgus, nLõpp;
            TooValitudIndeksid(out nAlgus, out nLõpp);
            int nKursor = 0;
            for (int r = 0; r < m_arrPARAGRAAF.Count; r++)
            {
                PARAGRAAF cParagraaf = m_arrPARAGRAAF[r];
                for (int rr = 0; rr < cParagraaf.m_arrELEMENT.Count; rr++)
                {
                    if (nAlgus <= nKursor && nLõpp > nKursor)
                    {
                        ELEMENT cElement = cParagraaf.m_arrELEMENT[rr];
                        // The size is written into each element's own KIRI. Remeasuring follows,
                        // since the size changes the width and height.
                        cElement.m_KIRI.m_nSuurus = nKirjasuurus;
                        if (cElement.GetType() == typeof(ELMÄRK))
                        {
                            ((ELMÄRK)cElement).ArvutaSuurus(m_nSuum);
                        }
                        else if (cElement.GetType() == typeof(ELENTER))
                        {
                            ((ELENTER)cElement).ArvutaSuurus(m_nSuum);
                        }
                        else if (cElement.GetType() == typeof(ELTAB))
                        {
                            ((ELTAB)cElement).ArvutaSuurus(m_nSuum);
                        }
                    }
                    nKursor++;
                }
            }
            ReastaElemendid();
            Värskenda(true, true, false, true);
            KoopiaPluss("Vormindamine");
            Focus();
        }
        /// <summary>
        /// The toggle direction comes from the first selected element: if it is bold, the whole
        /// range is made not bold. Mixed ranges therefore become uniform.
        /// </summary>
        public void VormindaKiriPaks()
        {
            // The toggle reads the element at the selection's smaller end. With no selection that
            // is the element at the cursor, which may not be the first element of the word
            // TooValitudIndeksid returns.
            ELEMENT cElement = TooValitudElement();
            bool bPaksTõmmatud = !cElement.m_KIRI.m_bPaks;
            // The toggle value is decided before the snapshot and is then applied to the whole
            // range.
            KoopiaMiinus("Vormindamine");
            int nAlgus, nLõpp;
            TooValitudIndeksid(out nAlgus, out nLõpp);
            int nKursor = 0;
            for (int r = 0; r < m_arrPARAGRAAF.Count; r++)
            {
                PARAGRAAF cParagraaf = m_arrPARAGRAAF[r];
                for (int rr = 0; rr < cParagraaf.m_arrELEMENT.Count; rr++)
                {
                    if (nAlgus <= nKursor && nLõpp > nKursor)
                    {
                        ELEMENT cElement1 = cParagraaf.m_arrELEMENT[rr];
                        cElement1.m_KIRI.m_bPaks = bPaksTõmmatud;
                        if (cElement1.GetType() == typeof(ELMÄRK))
                        {
                            ((ELMÄRK)cElement1).ArvutaSuurus(m_nSuum);
                        }
                        else if (cElement1.GetType() == typeof(ELENTER))
                        {
                            ((ELENTER)cElement1).ArvutaSuurus(m_nSuum);
                        }
                        else if (cElement1.GetType() == typeof(ELTAB))
                        {
                            ((ELTAB)cElement1).ArvutaSuurus(m_nSuum);
                        }
                    }
                    nKursor++;
                }
            }
            ReastaElemendid();
            Värskenda(true, true, false, true);
            KoopiaPluss("Vormindamine");
            Focus();
        }
        public void VormindaKiriKaldkiri()
        {
            // Italic follows the same rule: the first selected element decides, and the whole
            // range becomes uniform.
            ELEMENT cElement = TooValitudElement();
            bool bKaldkiriTõmmatud = !cElement.m_KIRI.m_bKaldkiri;
            KoopiaMiinus("Vormindamine");
            int nAlgus, nLõpp;
            TooValitudIndeksid(out nAlgus, out nLõpp);
            int nKursor = 0;
            for (int r = 0; r < m_arrPARAGRAAF.Count; r++)
            {
                PARAGRAAF cParagraaf = m_arrPARAGRAAF[r];
                for (int rr = 0; rr < cParagraaf.m_arrELEMENT.Count; rr++)
                {
                    if (nAlgus <= nKursor && nLõpp > nKursor)
                    {
                        ELEMENT cElement1 = cParagraaf.m_arrELEMENT[rr];
                        cElement1.m_KIRI.m_bKaldkiri = bKaldkiriTõmmatud;
                        if (cElement1.GetType() == typeof(ELMÄRK))
                        {
                            ((ELMÄRK)cElement1).ArvutaSuurus(m_nSuum);
                        }
                        else if (cElement1.GetType() == typeof(ELENTER))
                        {
                            ((ELENTER)cElement1).ArvutaSuurus(m_nSuum);
                        }
                        else if (cElement1.GetType() == typeof(ELTAB))
                        {
                            ((ELTAB)cElement1).ArvutaSuurus(m_nSuum);
                        }
                    }
                    nKursor++;
                }
            }
            ReastaElemendid();
            Värskenda(true, true, false, true);
            KoopiaPluss("Vormindamine");
            Focus();
        }
        public void VormindaKiriAllaKriipsutatud()
        {
            // Underline follows the same rule: the state of the first selected element is flipped
            // and applied to the whole range.
            ELEMENT cElement = TooValitudElement();
            bool bAllakriipsutatudTõmmatud = !cElement.m_KIRI.m_bAllakriipsutatud;
            KoopiaMiinus("Vormindamine");
            int nAlgus, nLõpp;
            TooValitudIndeksid(out nAlgus, out nLõpp);
            int nKursor = 0;
            for (int r = 0; r < m_arrPARAGRAAF.Count; r++)
            {
                PARAGRAAF cParagraaf = m_arrPARAGRAAF[r];
                for (int rr = 0; rr < cParagraaf.m_arrELEMENT.Count; rr++)
                {
                    if (nAlgus <= nKursor && nLõpp > nKursor)
                    {
                        ELEMENT cElement1 = cParagraaf.m_arrELEMENT[rr];
                        cElement1.m_KIRI.m_bAllakriipsutatud = bAllakriipsutatudTõmmatud;
                        if (cElement1.GetType() == typeof(ELMÄRK))
                        {
                            ((ELMÄRK)cElement1).ArvutaSuurus(m_nSuum);
                        }
                        else if (cElement1.GetType() == typeof(ELENTER))
                        {
                            ((ELENTER)cElement1).ArvutaSuurus(m_nSuum);
                        }
                        else if (cElement1.GetType() == typeof(ELTAB))
                        {
                            ((ELTAB)cElement1).ArvutaSuurus(m_nSuum);
                        }
                    }
                    nKursor++;
                }
            }
            ReastaElemendid();
            Värskenda(true, true, false, true);
            KoopiaPluss("Vormindamine");
            Focus();
        }
        public void VormindaKiriLäbiKriipsutatud()
        {
            // Strikethrough follows the same rule, decided by the element at the selection's
            // smaller end.
            ELEMENT cElement = TooValitudElement();
            bool bLäbikriipsutatudTõmmatud = !cElement.m_KIRI.m_bLäbikriipsutatud;
            KoopiaMiinus("Vormindamine");
            int nAlgus, nLõpp;
            TooValitudIndeksid(out nAlgus, out nLõpp);
            int nKursor = 0;
            for (int r = 0; r < m_arrPARAGRAAF.Count; r++)
            {
                PARAGRAAF cParagraaf = m_arrPARAGRAAF[r];
                for (int rr = 0; rr < cParagraaf.m_arrELEMENT.Count; rr++)
                {
                    if (nAlgus <= nKursor && nLõpp > nKursor)
                    {
                        ELEMENT cElement1 = cParagraaf.m_arrELEMENT[rr];
                        cElement1.m_KIRI.m_bLäbikriipsutatud = bLäbikriipsutatudTõmmatud;
                        if (cElement1.GetType() == typeof(ELMÄRK))
                        {
                            ((ELMÄRK)cElement1).ArvutaSuurus(m_nSuum);
                        }
                        else if (cElement1.GetType() == typeof(ELENTER))
                        {
                            ((ELENTER)cElement1).ArvutaSuurus(m_nSuum);
                        }
                        else if (cElement1.GetType() == typeof(ELTAB))
                        {
                            ((ELTAB)cElement1).ArvutaSuurus(m_nSuum);
                        }
                    }
                    nKursor++;
                }
            }
            ReastaElemendid();
            Värskenda(true, true, false, true);
            KoopiaPluss("Vormindamine");
            Focus();
        }
        public void VormindaKiriÜlaindeks()
        {
            // The superscript toggle is decided by the element at the selection's smaller end.
            ELEMENT cElement = TooValitudElement();
            bool bÜlaindeksTõmmatud = !cElement.m_KIRI.m_bÜlaindeks;
            KoopiaMiinus("Vormindamine");
            int nAlgus, nLõpp;
            TooValitudIndeksid(out nAlgus, out nLõpp);
            int nKursor = 0;
            for (int r = 0; r < m_arrPARAGRAAF.Count; r++)
            {
                PARAGRAAF cParagraaf = m_arrPARAGRAAF[r];
                for (int rr = 0; rr < cParagraaf.m_arrELEMENT.Count; rr++)
                {
                    if (nAlgus <= nKursor && nLõpp > nKursor)
                    {
                        ELEMENT cElement1 = cParagraaf.m_arrELEMENT[rr];
                        cElement1.m_KIRI.m_bÜlaindeks = bÜlaindeksTõmmatud;
                        // Superscript and subscript exclude each other: turning one on clears the
                        // other.
                        if (bÜlaindeksTõmmatud)
                            cElement1.m_KIRI.m_bAlaindeks = false;
                        if (cElement1.GetType() == typeof(ELMÄRK))
                        {
                            ((ELMÄRK)cElement1).ArvutaSuurus(m_nSuum);
                        }
                        else if (cElement1.GetType() == typeof(ELENTER))
                        {
                            ((ELENTER)cElement1).ArvutaSuurus(m_nSuum);
                        }
                        else if (cElement1.GetType() == typeof(ELTAB))
                        {
                            ((ELTAB)cElement1).ArvutaSuurus(m_nSuum);
                        }
                    }
                    nKursor++;
                }
            }
            ReastaElemendid();
            Värskenda(true, true, false, true);
            KoopiaPluss("Vormindamine");
            Focus();
        }
        public void VormindaKiriAlaindeks()
        {
            // The subscript toggle is decided the same way as superscript.
            ELEMENT cElement = TooValitudElement();
            bool bAlaindeksTõmmatud = !cElement.m_KIRI.m_bAlaindeks;
            KoopiaMiinus("Vormindamine");
            int nAlgus, nLõpp;
            TooValitudIndeksid(out nAlgus, out nLõpp);
            int nKursor = 0;
            for (int r = 0; r < m_arrPARAGRAAF.Count; r++)
            {
                PARAGRAAF cParagraaf = m_arrPARAGRAAF[r];
                for (int rr = 0; rr < cParagraaf.m_arrELEMENT.Count; rr++)
                {
                    if (nAlgus <= nKursor && nLõpp > nKursor)
                    {
                        ELEMENT cElement1 = cParagraaf.m_arrELEMENT[rr];
                        cElement1.m_KIRI.m_bAlaindeks = bAlaindeksTõmmatud;
                        // Turning subscript on clears superscript. Turning it off leaves
                        // superscript as it was.
                        if (bAlaindeksTõmmatud)
                            cElement1.m_KIRI.m_bÜlaindeks = false;
                        if (cElement1.GetType() == typeof(ELMÄRK))
                        {
                            ((ELMÄRK)cElement1).ArvutaSuurus(m_nSuum);
                        }
                        else if (cElement1.GetType() == typeof(ELENTER))
                        {
                            ((ELENTER)cElement1).ArvutaSuurus(m_nSuum);
                        }
                        else if (cElement1.GetType() == typeof(ELTAB))
                        {
                            ((ELTAB)cElement1).ArvutaSuurus(m_nSuum);
                        }
                    }
                    nKursor++;
                }
            }
            ReastaElemendid();
            Värskenda(true, true, false, true);
            KoopiaPluss("Vormindamine");
            Focus();
        }
        /// <summary>
        /// The return value is inverted from its name: true means keep the window open. Cancel
        /// keeps it, and so does Yes when the save dialog is cancelled; Yes saves and No discards.
        /// </summary>
        public bool Sulge()
        {
            // true = mittesulge, false = sulge
            if (m_bSalvestatud == false)
            {
                // The prompt appears only for an unsaved document.
                DialogResult cVastus = MessageBox.Show("Dokument on salvestamata! Kas salvestame?", "Salvestamine", MessageBoxButtons.YesNoCancel);
                if (cVastus == DialogResult.Yes)
                    Salvesta();
                else if (cVastus == DialogResult.Cancel)
                    return true;
                // For example, Yes with a completed save leaves m_bSalvestatud true and returns
                // false, so the window closes. Yes with the save dialog cancelled returns true. No
                // returns false without saving.
                return cVastus == DialogResult.Yes && m_bSalvestatud == false;
            }
            // A saved document closes without asking.
            return false;
        }
        /// <summary>
        /// Shift is masked out so Shift with an arrow key is also delivered as input, which
        /// selection by keyboard needs. Arrows, Tab and Escape would otherwise be taken by dialog
        /// navigation.
        /// </summary>
        protected override bool IsInputKey(Keys keyData)
        {
            // Ilma selleta ei saa kätte kogu klaviatuuri intsidente.
            keyData &= ~Keys.Shift;
            // For example, Shift+Left becomes Left after the mask and is claimed here. Ctrl is not
            // masked, so Ctrl combinations go to the base class.
            switch (keyData)
            {
                case Keys.Right:
                case Keys.Left:
                case Keys.Up:
                case Keys.Down:
                case Keys.Tab:
                case Keys.Escape:
                    return true;
            }
            // Keys not listed here get the default Control answer.
            return base.IsInputKey(keyData);
        }
        /// <summary>
        /// Every character is input for the text box, so a letter never reaches a menu as its
        /// mnemonic (Mono hands the characters a control does not claim to the menus).
        /// </summary>
        protected override bool IsInputChar(char charCode)
        {
            return true;
        }
        public void VormindaKiri()
        {
            // The dialog starts from the font of the element at the selection start.
            ELEMENT cElement = TooValitudElement();
            // Avame FONT dialoogi ning lisame atribuudid.
            CNotepad.dialoog.FontDlg cKiridlg = new dialoog.FontDlg(cElement.m_KIRI);
            if (cKiridlg.ShowDialog() == DialogResult.OK)
            {
                // The chosen font is applied by SätiKiri to the selection, or to the word at the
                // cursor.
                SätiKiri(cKiridlg.Kiri);
            }
            cKiridlg.Dispose();
            Focus();
        }
        public void VormindaParagraaf()
        {
            // The dialog is prefilled from the paragraph holding the selection start.
            PARAGRAAF cParagraaf = TooValitudParagraaf();
            CNotepad.dialoog.LõikDlg cLõikDlg = new dialoog.LõikDlg(cParagraaf);
            if (cLõikDlg.ShowDialog() == DialogResult.OK)
            {
                // The chosen alignment and wrap flag go to every paragraph the selection touches.
                SätiParagraaf(cLõikDlg.Joondus, cLõikDlg.Reamurdmine);
            }
            cLõikDlg.Dispose();
            Focus();
        }
        public void VaadeSuumi()
        {
            // The dialog starts from the current zoom.
            CNotepad.dialoog.SuumiDlg cDlg = new CNotepad.dialoog.SuumiDlg(m_nSuum);
            if (cDlg.ShowDialog() == DialogResult.OK)
            {
                // The zoom is stored here and then again by Suumi, which also remeasures and lays
                // out everything.
                m_nSuum = cDlg.Suum;
                Suumi(cDlg.Suum);
            }
            cDlg.Dispose();
            Focus();
        }
        /// <summary>
        /// All elements are remeasured for the new zoom. Characters that match an earlier one by
        /// code and KIRI copy its measurements instead of calling ArvutaSuurus again.
        /// </summary>
        private void Suumi(int nSuum)
        {
            // A cache of measured characters for this zoom change. It holds the elements
            // themselves, so later matches copy their new sizes.
            List<ELMÄRK> arrMärgid = new List<ELMÄRK>();
            m_nSuum = nSuum;
            for (int r = 0; r < m_arrPARAGRAAF.Count; r++)
            {
                PARAGRAAF cParagraaf = m_arrPARAGRAAF[r];
                for (int rr = 0; rr < cParagraaf.m_arrELEMENT.Count; rr++)
                {
                    ELEMENT cElement = cParagraaf.m_arrELEMENT[rr];
                    if (cElement.GetType() == typeof(ELMÄRK))
                    {
                        // Otsi, kas sama märk ja kiri ei ole juba varem arvutatud
                        bool bLeiti = false;
                        for (int e = 0; e < arrMärgid.Count; e++)
                        {
                            ELMÄRK cMärk = arrMärgid[e];
                            // For example, a thousand 'e' characters in one font are measured
                            // once; the other 999 copy the first one's size fields.
                            if (cMärk.m_sMärk == ((ELMÄRK)cElement).m_sMärk && cMärk.m_KIRI.Võrdle(cElement.m_KIRI))
                            {
                                ((ELMÄRK)cElement).m_cSuurus = cMärk.m_cSuurus;
                                ((ELMÄRK)cElement).m_nLaius = cMärk.m_nLaius;
                                ((ELMÄRK)cElement).m_nTõus = cMärk.m_nTõus;
                                ((ELMÄRK)cElement).m_nIndeksKõrgus = cMärk.m_nIndeksKõrgus;
                                bLeiti = true;
                            }
                        }
                        if (bLeiti == false)
                        {
                            ((ELMÄRK)cElement).ArvutaSuurus(nSuum);
                            // The element just measured becomes the cache entry for its code and
                            // KIRI.
                            arrMärgid.Add((ELMÄRK)cElement);
                        }
                    }
                    else if (cElement.GetType() == typeof(ELENTER))
                    {
                        ((ELENTER)cElement).ArvutaSuurus(m_nSuum);
                    }
                    else if (cElement.GetType() == typeof(ELTAB))
                    {
                        ((ELTAB)cElement).ArvutaSuurus(m_nSuum);
                    }
                    else if (cElement.GetType() == typeof(ELPILT))
                    {
                        ((ELPILT)cElement).ArvutaSuurus(m_nSuum);
                    }
                }
            }
            // All paragraphs are laid out again, since every size may have changed.
            ReastaElemendid();
            // bNäitaKursor is false, so zooming does not scroll the view to the cursor.
            Värskenda(false, true, false);
        }
        public void AsendaKõik(string strOtsitav, string strAsendaMilleks, bool bSamadTähed, bool bTervesõna)
        {
            // The search position in the flat text. Each search starts here.
            int nKohtaAlates = 0;
            // The number of replacements made. It decides whether the undo pair is opened and
            // whether anything is laid out.
            int nLeidsid = 0;
            string sTekst = "";
            // The document is flattened so that string index equals cursor index: ¶ stands for an
            // enter and \x0001 for a picture. A match can then be turned straight into cursor
            // positions.
            for (int r = 0; r < m_arrPARAGRAAF.Count; r++)
            {
                PARAGRAAF cParagraaf = m_arrPARAGRAAF[r];
                for (int rr = 0; rr < cParagraaf.m_arrELEMENT.Count; rr++)
                {
                    ELEMENT cElement = cParagraaf.m_arrELEMENT[rr];
                    if (cElement.GetType() == typeof(ELMÄRK))
                    {
                        sTekst += ((cElement as ELMÄRK).m_sMärk.ToString());
                    }
                    else if (cElement.GetType() == typeof(ELTAB))
                    {
                        sTekst += '\t'.ToString();
                    }
                    else if (cElement.GetType() == typeof(ELENTER))
                    {
                        sTekst += '¶'.ToString();
                    }
                    else if (cElement.GetType() == typeof(ELPILT))
                    {
                        sTekst += '\x0001'.ToString();
                    }
                }
            }
            // The outer loop finds and replaces one match per pass, until a search finds nothing.
            while (true)
            {
                int nLeitud = -1;
                while (true)
                {
                    // A start at or past the end of the text ends the search with no match.
                    if (nKohtaAlates > sTekst.Length - 1)
                    {
                        break;
                    }
                    // Any exception from IndexOf is treated as no match.
                    try
                    {
                        if (bSamadTähed)
                        {
                            nLeitud = sTekst.IndexOf(strOtsitav, nKohtaAlates, sTekst.Length - nKohtaAlates, System.StringComparison.Ordinal);
                        }
                        else
                        {
                            nLeitud = sTekst.IndexOf(strOtsitav, nKohtaAlates, sTekst.Length - nKohtaAlates, System.StringComparison.OrdinalIgnoreCase);
                        }
                    }
                    catch
                    {
                        nLeitud = -1;
                    }
                    if (nLeitud != -1)
                    {
                        // A whole-word match needs a space, ¶ or the start of text before it, and a
                        // space or ¶ after it. The after check is skipped when the match sits at
                        // the very end.
                        if (bTervesõna)
                        {
                            // Only a space or ¶ counts as a boundary here. A tab before or after
                            // the match does not.
                            bool bEel = true;
                            if (nLeitud > 0)
                            {
                                if (sTekst[nLeitud - 1] != ' ' && sTekst[nLeitud - 1] != '¶')
                                {
                                    bEel = false;
                                }
                            }
                            bool bJärel = true;
                            // For example, in "cat¶" a match of "cat" at 0 gives 0 + 3 + 1 = 4,
                            // which is not less than 4, so the check is skipped and the match is
                            // accepted.
                            if (nLeitud + strOtsitav.Length + 1 < sTekst.Length)
                            {
                                if (sTekst[nLeitud + strOtsitav.Length] != '¶' && sTekst[nLeitud + strOtsitav.Length] != ' ')
                                {
                                    bJärel = false;
                                }
                            }
                            if (bEel && bJärel)
                            {
                                break;
                            }
                            else
                            {
                                // The next search starts one past this rejected match, through
                                // nKohtaAlates++ below.
                                nKohtaAlates = nLeitud;
                            }
                        }
                        else
                        {
                            break;
                        }
                    }
                    else
                    {
                        break;
                    }
                    nKohtaAlates++;
                }
                if (nLeitud != -1)
                {
                    // One undo pair wraps all replacements. The before snapshot is taken only at
                    // the first match.
                    if (nLeidsid == 0)
                    {
                        KoopiaMiinus("Asendamine");
                    }
                    nLeidsid++;
                    int nEsimene = nLeitud;
                    // nTeine is one past the match, where the rest of the flat text resumes.
                    int nTeine = nLeitud + strOtsitav.Length;
                    int nKoht = 0;
                    // The matched elements are found by walking the paragraphs and counting up to
                    // the match's start index.
                    for (int rr = 0; rr < m_arrPARAGRAAF.Count; rr++)
                    {
                        PARAGRAAF cParagraaf = m_arrPARAGRAAF[rr];
                        for (int rrr = 0; rrr < cParagraaf.m_arrELEMENT.Count; rrr++)
                        {
                            if (nKoht == nEsimene)
                            {
                                // The font and highlight of the first matched element are taken
                                // before removal and applied to every inserted character.
                                KIRI cKiri = (KIRI)cParagraaf.m_arrELEMENT[rrr].m_KIRI.Clone();
                                int nEsiletõst = cParagraaf.m_arrELEMENT[rrr].m_nEsiletõst;
                                // RemoveRange takes as many elements as the search text has
                                // characters, starting at the match, within this paragraph.
                                cParagraaf.m_arrELEMENT.RemoveRange(rrr, strOtsitav.Length);
                                for (int y = 0; y < strAsendaMilleks.Length; y++)
                                {
                                    ELMÄRK cMärk = new ELMÄRK();
                                    // Every replacement character becomes an ELMÄRK, measured at
                                    // the current zoom.
                                    cMärk.m_sMärk = strAsendaMilleks[y];
                                    cMärk.m_KIRI = (KIRI)cKiri.Clone();
                                    cMärk.m_nEsiletõst = nEsiletõst;
                                    cMärk.ArvutaSuurus(m_nSuum);
                                    cParagraaf.m_arrELEMENT.Insert(rrr + y, cMärk);
                                }
                                // The flat text is patched the same way as the elements, so later
                                // match positions stay valid cursor indices.
                                sTekst = sTekst.Substring(0, nEsimene) + strAsendaMilleks + sTekst.Substring(nTeine);
                            }
                            nKoht++;
                        }
                    }
                    // The search resumes after the inserted text, so a replacement that contains
                    // the search text is not matched again.
                    nKohtaAlates = nEsimene + strAsendaMilleks.Length;
                }
                else
                {
                    break;
                }
            }
            // Layout, the cursor clamp and the after snapshot run once, after all replacements.
            if (nLeidsid > 0)
            {
                ReastaElemendid();
                // Replacements can shorten the document, so both cursor ends are clamped onto the
                // last valid position.
                int nKursoriSuurus = TooMaksKursor();
                // Only when an end lies past the last valid index are both ends moved to the final
                // enter. Otherwise the selection keeps its indices.
                if (m_nKursor > nKursoriSuurus - 1 || m_nShiftKursor > nKursoriSuurus - 1)
                {
                    m_nKursor = nKursoriSuurus - 1;
                    m_nShiftKursor = m_nKursor;
                }
                Värskenda(true, true, false, true);
                KoopiaPluss("Asendamine");
                // The count shown is the number of replacements made.
                MessageBox.Show("Kokku asendatud: " + nLeidsid.ToString() + " märki.");
            }
            else
            {
                // With no match, no snapshot was taken and the document is untouched.
                MessageBox.Show("Midagi pole asendada.");
            }
        }
        /// <summary>
        /// The selection is replaced only when it currently equals the search text. The box then
        /// moves on to the next match, so repeated calls step through the document.
        /// </summary>
        public void Asenda(string strOtsitav, string strAsendaMilleks, bool bSamadTähed, bool bTervesõna)
        {
            string sTekst = "";
            for (int r = 0; r < m_arrPARAGRAAF.Count; r++)
            {
                PARAGRAAF cParagraaf = m_arrPARAGRAAF[r];
                for (int rr = 0; rr < cParagraaf.m_arrELEMENT.Count; rr++)
                {
                    ELEMENT cElement = cParagraaf.m_arrELEMENT[rr];
                    if (cElement.GetType() == typeof(ELMÄRK))
                    {
                        sTekst += ((cElement as ELMÄRK).m_sMärk.ToString());
                    }
                    else if (cElement.GetType() == typeof(ELTAB))
                    {
                        sTekst += '\t'.ToString();
                    }
                    else if (cElement.GetType() == typeof(ELENTER))
                    {
                        sTekst += '¶'.ToString();
                    }
                    else if (cElement.GetType() == typeof(ELPILT))
                    {
                        sTekst += '\x0001'.ToString();
                    }
                }
            }
            // The selection ends are put in order. The selected text is then the slice from n1 to
            // n2.
            int n1 = m_nKursor < m_nShiftKursor ? m_nKursor : m_nShiftKursor;
            int n2 = m_nKursor > m_nShiftKursor ? m_nKursor : m_nShiftKursor;
            bool bOlemas = false;
            if (bSamadTähed)
            {
                // With no selection the slice is empty, and it equals the search text only if the
                // search text is empty too. Whole-word is not checked for the current selection,
                // only by the search that follows.
                if (sTekst.Substring(n1, n2 - n1).Equals(strOtsitav, StringComparison.Ordinal))
                {
                    bOlemas = true;
                }
            }
            else
            {
                if (sTekst.Substring(n1, n2 - n1).Equals(strOtsitav, StringComparison.OrdinalIgnoreCase))
                {
                    bOlemas = true;
                }
            }
            if (bOlemas)
            {
                int i = 0;
                for (int ri = 0; ri < m_arrPARAGRAAF.Count; ri++)
                {
                    PARAGRAAF cParagraaf = m_arrPARAGRAAF[ri];
                    for (int rr = 0; rr < cParagraaf.m_arrELEMENT.Count; rr++)
                    {
                        // The element at n1 is found by counting through the paragraphs.
                        if (i == n1)
                        {
                            // The snapshot is taken just before the change, so the undo pair
                            // covers this one replacement.
                            KoopiaMiinus("Asendamine");
                            KIRI cKiri = (KIRI)cParagraaf.m_arrELEMENT[rr].m_KIRI.Clone();
                            int nEsiletõst = cParagraaf.m_arrELEMENT[rr].m_nEsiletõst;
                            cParagraaf.m_arrELEMENT.RemoveRange(rr, strOtsitav.Length);
                            for (int y = 0; y < strAsendaMilleks.Length; y++)
                            {
                                ELMÄRK cMärk = new ELMÄRK();
                                cMärk.m_sMärk = strAsendaMilleks[y];
                                cMärk.m_KIRI = (KIRI)cKiri.Clone();
                                cMärk.m_nEsiletõst = nEsiletõst;
                                cMärk.ArvutaSuurus(m_nSuum);
                                cParagraaf.m_arrELEMENT.Insert(rr + y, cMärk);
                            }
                            ReastaElemendid();
                            // The replacement is selected, with the anchor at its start and the
                            // cursor just after it.
                            m_nShiftKursor = n1;
                            m_nKursor = n1 + strAsendaMilleks.Length;
                            Värskenda(true, true, false, true);
                            KoopiaPluss("Asendamine");
                            // The next search starts at m_nKursor, the end of the replacement, so
                            // text inside the replacement is not found again.
                            OtsiJärgmist(strOtsitav, bSamadTähed, bTervesõna);
                            return;
                        }
                        i++;
                    }
                }
            }
            // Shown when the selection does not equal the search text. A successful replacement
            // returns before this line.
            MessageBox.Show("Midagi ei ole asendada.");
        }
        public void OtsiJärgmist(string strOtsitav, bool bSamadTähed, bool bTervesõna)
        {
            // Moodustab ühe muutuja, mille sees on dokumendi märgid.
            string sTekst = "";
            for (int r = 0; r < m_arrPARAGRAAF.Count; r++)
            {
                PARAGRAAF cParagraaf = m_arrPARAGRAAF[r];
                for (int rr = 0; rr < cParagraaf.m_arrELEMENT.Count; rr++)
                {
                    ELEMENT cElement = cParagraaf.m_arrELEMENT[rr];
                    if (cElement.GetType() == typeof(ELMÄRK))
                    {
                        sTekst += ((cElement as ELMÄRK).m_sMärk.ToString());
                    }
                    else if (cElement.GetType() == typeof(ELTAB))
                    {
                        sTekst += '\t'.ToString();
                    }
                    else if (cElement.GetType() == typeof(ELENTER))
                    {
                        sTekst += '¶'.ToString();
                    }
                    else if (cElement.GetType() == typeof(ELPILT))
                    {
                        sTekst += '\x0001'.ToString();
                    }
                }
            }
            // Otsimine. 
            int nKohtaAlates = m_nKursor;
            int nLeitud = -1;
            while (true)
            {
                // A cursor at or past the end of the text skips the forward pass and goes to the
                // wrap-around search.
                if (nKohtaAlates > sTekst.Length - 1)
                {
                    break;
                }
                try
                {
                    if (bSamadTähed)
                    {
                        nLeitud = sTekst.IndexOf(strOtsitav, nKohtaAlates, sTekst.Length - nKohtaAlates, System.StringComparison.Ordinal);
                    }
                    else
                    {
                        nLeitud = sTekst.IndexOf(strOtsitav, nKohtaAlates, sTekst.Length - nKohtaAlates, System.StringComparison.OrdinalIgnoreCase);
                    }
                }
                catch
                {
                    nLeitud = -1;
                }
                if (nLeitud != -1)
                {
                    if (bTervesõna)
                    {
                        bool bEel = true;
                        if (nLeitud > 0)
                        {
                            if (sTekst[nLeitud - 1] != ' ' && sTekst[nLeitud - 1] != '¶')
                            {
                                bEel = false;
                            }
                        }
                        bool bJärel = true;
                        if (nLeitud + strOtsitav.Length + 1 < sTekst.Length)
                        {
                            if (sTekst[nLeitud + strOtsitav.Length] != '¶' && sTekst[nLeitud + strOtsitav.Length] != ' ')
                            {
                                bJärel = false;
                            }
                        }
                        if (bEel && bJärel)
                        {
                            break;
                        }
                        else
                        {
                            // A rejected match moves the start one past it, through the increment
                            // below, and the search repeats.
                            nKohtaAlates = nLeitud;
                        }
                    }
                    else
                    {
                        break;
                    }
                }
                else
                {
                    break;
                }
                nKohtaAlates++;
            }
            // The match is selected with the anchor at its start and the cursor just after it.
            if (nLeitud != -1)
            {
                // For example, finding "cd" at 3 puts the anchor at 3 and the cursor at 5, so the
                // caret is drawn just after the match.
                m_nKursor = nLeitud + strOtsitav.Length;
                m_nShiftKursor = nLeitud;
                // bBlokeeriKursor true keeps the anchor at the match's start.
                Värskenda(true, true, false);
                return;
            }
            else
            {
                // Otsing ringi.
                nKohtaAlates = 0;
                // The second pass searches from the start of the document up to the old cursor, so
                // a match before the cursor is found after the end is reached.
                nLeitud = -1;
                while (true)
                {
                    // Starts are allowed up to m_nKursor itself, so the pass covers everything the
                    // first pass did not.
                    if (nKohtaAlates > m_nKursor)
                    {
                        break;
                    }
                    try
                    {
                        if (bSamadTähed)
                        {
                            // The count ends at m_nKursor plus the search length, capped at the
                            // text length. For example, a 20-character text with the cursor at 10
                            // and a two-character search searches indices 0 up to 12, so a match
                            // can start no later than 10.
                            nLeitud = sTekst.IndexOf(strOtsitav, nKohtaAlates, ((m_nKursor + strOtsitav.Length > sTekst.Length) ? sTekst.Length : m_nKursor + strOtsitav.Length) - nKohtaAlates, System.StringComparison.Ordinal);
                        }
                        else
                        {
                            nLeitud = sTekst.IndexOf(strOtsitav, nKohtaAlates, ((m_nKursor + strOtsitav.Length > sTekst.Length) ? sTekst.Length : m_nKursor + strOtsitav.Length) - nKohtaAlates, System.StringComparison.OrdinalIgnoreCase);
                        }
                    }
                    catch
                    {
                        nLeitud = -1;
                    }
                    if (nLeitud != -1)
                    {
                        if (bTervesõna)
                        {
                            bool bEel = true;
                            if (nLeitud > 0)
                            {
                                if (sTekst[nLeitud - 1] != ' ' && sTekst[nLeitud - 1] != '¶')
                                {
                                    bEel = false;
                                }
                            }
                            bool bJärel = true;
                            if (nLeitud + strOtsitav.Length + 1 < sTekst.Length)
                            {
                                if (sTekst[nLeitud + strOtsitav.Length] != '¶' && sTekst[nLeitud + strOtsitav.Length] != ' ')
                                {
                                    bJärel = false;
                                }
                            }
                            if (bEel && bJärel)
                            {
                                break;
                            }
                            else
                            {
                                nKohtaAlates = nLeitud;
                            }
                        }
                        else
                        {
                            break;
                        }
                    }
                    else
                    {
                        break;
                    }
                    nKohtaAlates++;
                }
                if (nLeitud != -1)
                {
                    // A wrap-around match is selected the same way as a forward one.
                    m_nKursor = nLeitud + strOtsitav.Length;
                    m_nShiftKursor = nLeitud;
                    Värskenda(true, true, false);
                }
                else MessageBox.Show("Midagi ei leidnud.");
            }
        }
        public void Otsi()
        {
            // Only one of the two dialogs is shown at a time. Show is modeless, so editing
            // continues while a dialog is open.
            m_cAsendaDlg.Hide();
            m_cOtsiDlg.Show();
        }
        public void Asenda()
        {
            // The find dialog is hidden first, so the replace dialog takes its place.
            m_cOtsiDlg.Hide();
            m_cAsendaDlg.Show();
        }
        /// <summary>
        /// This acts only when the element at the selection start is a picture. Every picture in
        /// the range is redrawn at the size from the dialog.
        /// </summary>
        public void VormindaPilt()
        {
            // The element at the selection's smaller end, or at the cursor, must be a picture.
            // Otherwise nothing happens and no snapshot is taken.
            ELEMENT cElement = TooValitudElement();
            // Avame PILT dialoogi ning lisame atribuudid.
            if (cElement.GetType() == typeof(ELPILT))
            {
                ELPILT cPilt = (cElement as ELPILT);
                // The dialog is prefilled with that picture's pixel width and height.
                CNotepad.dialoog.PildiOmadusedDlg cLaiuskõrgus = new CNotepad.dialoog.PildiOmadusedDlg(cPilt.m_bmKujutis.Width, cPilt.m_bmKujutis.Height);
                if (cLaiuskõrgus.ShowDialog() == DialogResult.OK)
                {
                    // The snapshot is taken only after the dialog returns OK.
                    KoopiaMiinus("Vormindamine");
                    int nAlgus, nLõpp;
                    // With no selection the range is the word around the cursor, which can take in
                    // pictures next to it in the same row.
                    TooValitudIndeksid(out nAlgus, out nLõpp);
                    int nKursor = 0;
                    for (int r = 0; r < m_arrPARAGRAAF.Count; r++)
                    {
                        PARAGRAAF cParagraaf = m_arrPARAGRAAF[r];
                        for (int rr = 0; rr < cParagraaf.m_arrELEMENT.Count; rr++)
                        {
                            if (nAlgus <= nKursor && nLõpp > nKursor)
                            {
                                ELEMENT cElement1 = cParagraaf.m_arrELEMENT[rr];
                                if (cElement1.GetType() == typeof(ELPILT))
                                {
                                    ELPILT cPilt1 = (cElement1 as ELPILT);
                                    // Each picture in the range is redrawn, scaled into a new
                                    // bitmap of the chosen size, so every selected picture ends up
                                    // the same size.
                                    Bitmap bm = new Bitmap(cLaiuskõrgus.Laius, cLaiuskõrgus.Kõrgus);
                                    Graphics g = Graphics.FromImage(bm);
                                    g.DrawImage(cPilt1.m_bmKujutis, new Rectangle(0, 0, cLaiuskõrgus.Laius, cLaiuskõrgus.Kõrgus));
                                    g.Dispose();
                                    cPilt1.m_bmKujutis = bm;
                                    // The picture is remeasured so that layout uses its new size.
                                    cPilt1.ArvutaSuurus(m_nSuum);
                                }
                            }
                            nKursor++;
                        }
                    }
                    // All paragraphs are laid out again, since a resized picture can change row
                    // heights in several paragraphs.
                    ReastaElemendid();
                    Värskenda(true, true, false, true);
                    KoopiaPluss("Vormindamine");
                }
                cLaiuskõrgus.Dispose();
                // Focus returns to the text box whether or not the dialog was accepted.
                Focus();
            }
        }
    }
}
