/*
 * Edits a KIRI text format in a modal dialog. The constructor copies an existing KIRI into the
 * combo boxes, check boxes and colour box, and Font_Load fills the typeface list. Every control
 * change only invalidates the preview panel. The panel's Paint handler rebuilds a KIRI through the
 * Kiri property and draws a sample string with it, so the preview and the result share one parsing
 * path. OKNupp_Click repeats the size and style checks before setting DialogResult.OK, so a caller
 * reading Kiri after OK gets a non-null value.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using CNotepad.tekst;

namespace CNotepad.dialoog
{
    public class FontDlg : Form
    {
        private ComboBox KirjasuurusLiitboks;
        private Label KirjasuurusPealdis;
        private ComboBox KirjastiilLiitboks;
        private Label KirjastiilPealdis;
        private Label KirjatüüpPealdis;
        private CheckBox AlaindeksMärkeruut;
        private CheckBox ÜlaindeksMärkeruut;
        private CheckBox LäbikriipsutusMärkeruut;
        private Label KirjavärvPealdis;
        private CheckBox AllaKriipsutatudMärkeruut;
        private Button LoobuNupp;
        private GroupBox EfektidGrupiboks;
        private ComboBox KirjatüüpLiitboks;
        private CNotepad.objekt.VärvLiitboks VärvBoks;
        private Panel EelvaadePaneel;
        private GroupBox EelvaadeGrupiboks;
        private Button OKNupp;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Writes each value as combo box text instead of picking a list index, so a size such as
        /// 13 that is not in the preset list is not rejected here. The typeface list is still empty
        /// at this point because Font_Load fills it later.
        /// </summary>
        public FontDlg(KIRI kiri)
        {
            this.InitializeComponent();

            this.KirjatüüpLiitboks.SelectedText = kiri.m_strKirjatüüp;
            // Maps the two flags onto the four style names that the Kiri getter and OKNupp_Click
            // accept, so the spellings must match in all three places and in the list items.
            if (kiri.m_bPaks && kiri.m_bKaldkiri) this.KirjastiilLiitboks.SelectedText = "Paks kaldkiri";
            else if (kiri.m_bPaks && !kiri.m_bKaldkiri) this.KirjastiilLiitboks.SelectedText = "Paks";
            else if (!kiri.m_bPaks && kiri.m_bKaldkiri) this.KirjastiilLiitboks.SelectedText = "Kaldkiri";
            else this.KirjastiilLiitboks.SelectedText = "Regulaarne";

            this.KirjasuurusLiitboks.SelectedText = kiri.m_nSuurus.ToString();
            this.VärvBoks.Värv = kiri.m_nKirjavärv;
            this.AllaKriipsutatudMärkeruut.Checked = kiri.m_bAllakriipsutatud;
            this.LäbikriipsutusMärkeruut.Checked = kiri.m_bLäbikriipsutatud;
            this.ÜlaindeksMärkeruut.Checked = kiri.m_bÜlaindeks;
            this.AlaindeksMärkeruut.Checked = kiri.m_bAlaindeks;

            // Queues a first paint of the preview so it shows the copied values before any control
            // changes.
            this.EelvaadeMuutus();
        }

        /***
         * Form Eventid
         ***/
        private void Font_Load(object sender, EventArgs e)
        {
            // Lists every family name from the shared Raam.g_FontKogumik collection. The user can
            // still type a name that is not in the list, and the Kiri getter passes that text
            // through unchecked.
            foreach (FontFamily f in Raam.g_FontKogumik.Families)
            {
                this.KirjatüüpLiitboks.Items.Add(f.Name);
            }
        }

        /***
         * Tekita eelvaade suure peale
         ***/
        private void EelvaadeMuutus()
        {
            // Only invalidates the panel. The drawing happens in EelvaadePaneel_Paint, which
            // rereads all controls, so every handler can share this one call.
            this.EelvaadePaneel.Invalidate();
        }

        /***
         * Kontrollide eventid
         ***/
        private void KirjatüüpLiitboks_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.EelvaadeMuutus();
        }

        private void KirjastiilLiitboks_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.EelvaadeMuutus();
        }

        private void KirjasuurusLiitboks_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.EelvaadeMuutus();
        }

        private void AllaKriipsutatudMärkeruut_CheckedChanged(object sender, EventArgs e)
        {
            this.EelvaadeMuutus();
        }

        private void LäbikriipsutusMärkeruut_CheckedChanged(object sender, EventArgs e)
        {
            this.EelvaadeMuutus();
        }

        private void ÜlaindeksMärkeruut_CheckedChanged(object sender, EventArgs e)
        {
            // Superscript and subscript exclude each other. Ticking one clears the other, whose
            // own handler then sees it unchecked and does nothing more, so the pair cannot loop.
            if (this.ÜlaindeksMärkeruut.Checked) this.AlaindeksMärkeruut.Checked = false;
            this.EelvaadeMuutus();
        }

        private void AlaindeksMärkeruut_CheckedChanged(object sender, EventArgs e)
        {
            if (this.AlaindeksMärkeruut.Checked) this.ÜlaindeksMärkeruut.Checked = false;
            this.EelvaadeMuutus();
        }

        /***
         * Eelvaateraami eventid
         ***/
        private void EelvaadePaneel_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;

            // A null result means the size or style text is currently invalid, so the panel is
            // left blank instead of throwing while the user types.
            KIRI kiri = this.Kiri;
            if (kiri != null)
            {
                Font eelvaadeKirifont = kiri.TooKiri(100, true);
                // The measured size centres the sample. With a 176-pixel-wide client area and a
                // 120-pixel-wide string, x = (176 - 120) / 2 = 28. A string wider than the panel
                // gets a negative x and is clipped on both sides.
                SizeF eelvaadeSuurus = g.MeasureString("AbCcDd", eelvaadeKirifont);

                Size EelvaadePaneeliSuurus = this.EelvaadePaneel.ClientSize;
                // The brush wraps the colour from TooKirjavärv and is released by the using block
                // right after the single draw call.
                using (SolidBrush eelvaadePintsel = new SolidBrush(kiri.TooKirjavärv()))
                    g.DrawString("AbCcDd", eelvaadeKirifont, eelvaadePintsel, new PointF((EelvaadePaneeliSuurus.Width - eelvaadeSuurus.Width) / 2, (EelvaadePaneeliSuurus.Height - eelvaadeSuurus.Height) / 2));
            }
        }

        /***
         * Property'd
         ***/
        public CNotepad.tekst.KIRI Kiri
        {
            get
            {
                // Builds a fresh KIRI from the controls on every read, so each call returns a new
                // object that stays valid after the dialog closes.
                CNotepad.tekst.KIRI kiri = new CNotepad.tekst.KIRI();

                kiri.m_strKirjatüüp = this.KirjatüüpLiitboks.Text;

                try
                {
                    // The size must parse as an integer from 1 to 1024. For example, "12" gives
                    // 12, while "0", "2000", "12.5" or an empty box make the getter return null,
                    // through either the range test or the catch.
                    int kirjaSuurus = Int32.Parse(this.KirjasuurusLiitboks.Text);
                    if (kirjaSuurus < 1 || kirjaSuurus > 1024) return null;
                    kiri.m_nSuurus = kirjaSuurus;
                }
                catch
                {
                    return null;
                }

                // Style names are compared case-insensitively, so a typed "paks" counts as bold.
                // Any text outside the four names returns null.
                if (this.KirjastiilLiitboks.Text.Equals("Regulaarne", StringComparison.OrdinalIgnoreCase))
                {
                    kiri.m_bPaks = false;
                    kiri.m_bKaldkiri = false;
                }
                else if (this.KirjastiilLiitboks.Text.Equals("Kaldkiri", StringComparison.OrdinalIgnoreCase))
                {
                    kiri.m_bPaks = false;
                    kiri.m_bKaldkiri = true;
                }
                else if (this.KirjastiilLiitboks.Text.Equals("Paks", StringComparison.OrdinalIgnoreCase))
                {
                    kiri.m_bPaks = true;
                    kiri.m_bKaldkiri = false;
                }
                else if (this.KirjastiilLiitboks.Text.Equals("Paks kaldkiri", StringComparison.OrdinalIgnoreCase))
                {
                    kiri.m_bPaks = true;
                    kiri.m_bKaldkiri = true;
                }
                else return null;

                // The colour and the four effect flags need no validation and are copied as they
                // stand.
                kiri.m_nKirjavärv = this.VärvBoks.Värv;

                kiri.m_bAllakriipsutatud = this.AllaKriipsutatudMärkeruut.Checked;
                kiri.m_bLäbikriipsutatud = this.LäbikriipsutusMärkeruut.Checked;
                kiri.m_bÜlaindeks = this.ÜlaindeksMärkeruut.Checked;
                kiri.m_bAlaindeks = this.AlaindeksMärkeruut.Checked;

                return kiri;
            }
        }

        /***
         * Ui eventid
         ***/
        private void OKNupp_Click(object sender, EventArgs e)
        {
            // Repeats the getter's size test so the user gets a message and focus moves to the
            // faulty box, instead of a silent null. The two ranges must stay in step.
            try
            {
                int kirjaSuurus = Int32.Parse(this.KirjasuurusLiitboks.Text);
                if (kirjaSuurus < 1 || kirjaSuurus > 1024)
                {
                    MessageBox.Show("Kirjasuurus 1-1024-ni.");
                    this.KirjasuurusLiitboks.Focus();
                    return;
                }
            }
            catch
            {
                MessageBox.Show("Täisarv reguleerib.");
                this.KirjasuurusLiitboks.Focus();
                return;
            }

            // The dialog closes with OK only when both the size and the style pass. A failed check
            // leaves it open.
            if (!this.KirjastiilLiitboks.Text.Equals("Regulaarne", StringComparison.OrdinalIgnoreCase) &&
                !this.KirjastiilLiitboks.Text.Equals("Kaldkiri", StringComparison.OrdinalIgnoreCase) &&
                !this.KirjastiilLiitboks.Text.Equals("Paks", StringComparison.OrdinalIgnoreCase) &&
                !this.KirjastiilLiitboks.Text.Equals("Paks kaldkiri", StringComparison.OrdinalIgnoreCase))
            {
                MessageBox.Show("Kirjastiil ebakorrektne.");
                this.KirjastiilLiitboks.Focus();
            }
            else this.DialogResult = DialogResult.OK;
        }

        /***
         * Destruktor
         ***/
        protected override void Dispose(bool disposing)
        {
            // Frees the designer component container only on explicit disposal, then lets Form
            // release its controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /***
         * Komponentide tekitamine
         ***/
        private void InitializeComponent()
        {
            this.VärvBoks = new CNotepad.objekt.VärvLiitboks();
            this.KirjasuurusLiitboks = new System.Windows.Forms.ComboBox();
            this.KirjasuurusPealdis = new System.Windows.Forms.Label();
            this.KirjastiilLiitboks = new System.Windows.Forms.ComboBox();
            this.KirjastiilPealdis = new System.Windows.Forms.Label();
            this.KirjatüüpPealdis = new System.Windows.Forms.Label();
            this.AlaindeksMärkeruut = new System.Windows.Forms.CheckBox();
            this.ÜlaindeksMärkeruut = new System.Windows.Forms.CheckBox();
            this.LäbikriipsutusMärkeruut = new System.Windows.Forms.CheckBox();
            this.KirjavärvPealdis = new System.Windows.Forms.Label();
            this.AllaKriipsutatudMärkeruut = new System.Windows.Forms.CheckBox();
            this.LoobuNupp = new System.Windows.Forms.Button();
            this.EfektidGrupiboks = new System.Windows.Forms.GroupBox();
            this.KirjatüüpLiitboks = new System.Windows.Forms.ComboBox();
            this.EelvaadePaneel = new System.Windows.Forms.Panel();
            this.EelvaadeGrupiboks = new System.Windows.Forms.GroupBox();
            this.OKNupp = new System.Windows.Forms.Button();
            this.EfektidGrupiboks.SuspendLayout();
            this.EelvaadeGrupiboks.SuspendLayout();
            this.SuspendLayout();
            //
            // KirjasuurusLiitboks
            //
            this.KirjasuurusLiitboks.DropDownStyle = System.Windows.Forms.ComboBoxStyle.Simple;
            this.KirjasuurusLiitboks.FormattingEnabled = true;
            this.KirjasuurusLiitboks.Items.AddRange(new object[] {
            "8",
            "9",
            "10",
            "11",
            "12",
            "14",
            "16",
            "18",
            "20",
            "22",
            "24",
            "26",
            "28",
            "36",
            "48",
            "72"});
            this.KirjasuurusLiitboks.Location = new System.Drawing.Point(301, 21);
            this.KirjasuurusLiitboks.Name = "KirjasuurusLiitboks";
            this.KirjasuurusLiitboks.Size = new System.Drawing.Size(60, 85);
            this.KirjasuurusLiitboks.TabIndex = 5;
            this.KirjasuurusLiitboks.SelectedIndexChanged += new System.EventHandler(this.KirjasuurusLiitboks_SelectedIndexChanged);
            //
            // KirjasuurusPealdis
            //
            this.KirjasuurusPealdis.AutoSize = true;
            this.KirjasuurusPealdis.Location = new System.Drawing.Point(298, 5);
            this.KirjasuurusPealdis.Name = "KirjasuurusPealdis";
            this.KirjasuurusPealdis.Size = new System.Drawing.Size(43, 13);
            this.KirjasuurusPealdis.TabIndex = 4;
            this.KirjasuurusPealdis.Text = "Suurus:";
            //
            // KirjastiilLiitboks
            //
            this.KirjastiilLiitboks.DropDownStyle = System.Windows.Forms.ComboBoxStyle.Simple;
            this.KirjastiilLiitboks.FormattingEnabled = true;
            this.KirjastiilLiitboks.Items.AddRange(new object[] {
            "Regulaarne",
            "Paks",
            "Kaldkiri",
            "Paks kaldkiri"});
            this.KirjastiilLiitboks.Location = new System.Drawing.Point(171, 21);
            this.KirjastiilLiitboks.Name = "KirjastiilLiitboks";
            this.KirjastiilLiitboks.Size = new System.Drawing.Size(121, 85);
            this.KirjastiilLiitboks.TabIndex = 3;
            this.KirjastiilLiitboks.SelectedIndexChanged += new System.EventHandler(this.KirjastiilLiitboks_SelectedIndexChanged);
            //
            // KirjastiilPealdis
            //
            this.KirjastiilPealdis.AutoSize = true;
            this.KirjastiilPealdis.Location = new System.Drawing.Point(168, 5);
            this.KirjastiilPealdis.Name = "KirjastiilPealdis";
            this.KirjastiilPealdis.Size = new System.Drawing.Size(41, 13);
            this.KirjastiilPealdis.TabIndex = 2;
            this.KirjastiilPealdis.Text = "Kirjastiil";
            //
            // KirjatüüpPealdis
            //
            this.KirjatüüpPealdis.AutoSize = true;
            this.KirjatüüpPealdis.Location = new System.Drawing.Point(9, 5);
            this.KirjatüüpPealdis.Name = "KirjatüüpPealdis";
            this.KirjatüüpPealdis.Size = new System.Drawing.Size(51, 13);
            this.KirjatüüpPealdis.TabIndex = 0;
            this.KirjatüüpPealdis.Text = "Kirjatüüp:";
            //
            // AlaindeksMärkeruut
            //
            this.AlaindeksMärkeruut.AutoSize = true;
            this.AlaindeksMärkeruut.Location = new System.Drawing.Point(6, 88);
            this.AlaindeksMärkeruut.Name = "AlaindeksMärkeruut";
            this.AlaindeksMärkeruut.Size = new System.Drawing.Size(72, 17);
            this.AlaindeksMärkeruut.TabIndex = 3;
            this.AlaindeksMärkeruut.Text = "Alaindeks";
            this.AlaindeksMärkeruut.UseVisualStyleBackColor = true;
            this.AlaindeksMärkeruut.CheckedChanged += new System.EventHandler(this.AlaindeksMärkeruut_CheckedChanged);
            //
            // ÜlaindeksMärkeruut
            //
            this.ÜlaindeksMärkeruut.AutoSize = true;
            this.ÜlaindeksMärkeruut.Location = new System.Drawing.Point(6, 65);
            this.ÜlaindeksMärkeruut.Name = "ÜlaindeksMärkeruut";
            this.ÜlaindeksMärkeruut.Size = new System.Drawing.Size(73, 17);
            this.ÜlaindeksMärkeruut.TabIndex = 2;
            this.ÜlaindeksMärkeruut.Text = "Ülaindeks";
            this.ÜlaindeksMärkeruut.UseVisualStyleBackColor = true;
            this.ÜlaindeksMärkeruut.CheckedChanged += new System.EventHandler(this.ÜlaindeksMärkeruut_CheckedChanged);
            //
            // LäbikriipsutusMärkeruut
            //
            this.LäbikriipsutusMärkeruut.AutoSize = true;
            this.LäbikriipsutusMärkeruut.Location = new System.Drawing.Point(6, 42);
            this.LäbikriipsutusMärkeruut.Name = "LäbikriipsutusMärkeruut";
            this.LäbikriipsutusMärkeruut.Size = new System.Drawing.Size(90, 17);
            this.LäbikriipsutusMärkeruut.TabIndex = 1;
            this.LäbikriipsutusMärkeruut.Text = "Läbikriipsutus";
            this.LäbikriipsutusMärkeruut.UseVisualStyleBackColor = true;
            this.LäbikriipsutusMärkeruut.CheckedChanged += new System.EventHandler(this.LäbikriipsutusMärkeruut_CheckedChanged);
            //
            // KirjavärvPealdis
            //
            this.KirjavärvPealdis.AutoSize = true;
            this.KirjavärvPealdis.Location = new System.Drawing.Point(9, 112);
            this.KirjavärvPealdis.Name = "KirjavärvPealdis";
            this.KirjavärvPealdis.Size = new System.Drawing.Size(51, 13);
            this.KirjavärvPealdis.TabIndex = 6;
            this.KirjavärvPealdis.Text = "Kirjavärv:";
            //
            // AllaKriipsutatudMärkeruut
            //
            this.AllaKriipsutatudMärkeruut.AutoSize = true;
            this.AllaKriipsutatudMärkeruut.Location = new System.Drawing.Point(6, 19);
            this.AllaKriipsutatudMärkeruut.Name = "AllaKriipsutatudMärkeruut";
            this.AllaKriipsutatudMärkeruut.Size = new System.Drawing.Size(100, 17);
            this.AllaKriipsutatudMärkeruut.TabIndex = 0;
            this.AllaKriipsutatudMärkeruut.Text = "Alla kriipsutatud";
            this.AllaKriipsutatudMärkeruut.UseVisualStyleBackColor = true;
            this.AllaKriipsutatudMärkeruut.CheckedChanged += new System.EventHandler(this.AllaKriipsutatudMärkeruut_CheckedChanged);
            //
            // LoobuNupp
            //
            this.LoobuNupp.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.LoobuNupp.Location = new System.Drawing.Point(286, 302);
            this.LoobuNupp.Name = "LoobuNupp";
            this.LoobuNupp.Size = new System.Drawing.Size(75, 23);
            this.LoobuNupp.TabIndex = 11;
            this.LoobuNupp.Text = "Loobu";
            this.LoobuNupp.UseVisualStyleBackColor = true;
            //
            // EfektidGrupiboks
            //
            this.EfektidGrupiboks.Controls.Add(this.AlaindeksMärkeruut);
            this.EfektidGrupiboks.Controls.Add(this.ÜlaindeksMärkeruut);
            this.EfektidGrupiboks.Controls.Add(this.LäbikriipsutusMärkeruut);
            this.EfektidGrupiboks.Controls.Add(this.AllaKriipsutatudMärkeruut);
            this.EfektidGrupiboks.Location = new System.Drawing.Point(12, 165);
            this.EfektidGrupiboks.Name = "EfektidGrupiboks";
            this.EfektidGrupiboks.Size = new System.Drawing.Size(150, 110);
            this.EfektidGrupiboks.TabIndex = 8;
            this.EfektidGrupiboks.TabStop = false;
            this.EfektidGrupiboks.Text = "Efektid";
            //
            // KirjatüüpLiitboks
            //
            this.KirjatüüpLiitboks.DropDownStyle = System.Windows.Forms.ComboBoxStyle.Simple;
            this.KirjatüüpLiitboks.FormattingEnabled = true;
            this.KirjatüüpLiitboks.Location = new System.Drawing.Point(12, 21);
            this.KirjatüüpLiitboks.Name = "KirjatüüpLiitboks";
            this.KirjatüüpLiitboks.Size = new System.Drawing.Size(150, 85);
            this.KirjatüüpLiitboks.TabIndex = 1;
            this.KirjatüüpLiitboks.SelectedIndexChanged += new System.EventHandler(this.KirjatüüpLiitboks_SelectedIndexChanged);
            //
            // EelvaadePaneel
            //
            this.EelvaadePaneel.BackColor = System.Drawing.SystemColors.Window;
            this.EelvaadePaneel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.EelvaadePaneel.Location = new System.Drawing.Point(6, 19);
            this.EelvaadePaneel.Name = "EelvaadePaneel";
            this.EelvaadePaneel.Size = new System.Drawing.Size(178, 86);
            this.EelvaadePaneel.TabIndex = 0;
            this.EelvaadePaneel.Paint += new System.Windows.Forms.PaintEventHandler(this.EelvaadePaneel_Paint);
            //
            // EelvaadeGrupiboks
            //
            this.EelvaadeGrupiboks.Controls.Add(this.EelvaadePaneel);
            this.EelvaadeGrupiboks.Location = new System.Drawing.Point(171, 165);
            this.EelvaadeGrupiboks.Name = "EelvaadeGrupiboks";
            this.EelvaadeGrupiboks.Size = new System.Drawing.Size(190, 110);
            this.EelvaadeGrupiboks.TabIndex = 9;
            this.EelvaadeGrupiboks.TabStop = false;
            this.EelvaadeGrupiboks.Text = "Eelvaade";
            //
            // OKNupp
            //
            this.OKNupp.Location = new System.Drawing.Point(205, 302);
            this.OKNupp.Name = "OKNupp";
            this.OKNupp.Size = new System.Drawing.Size(75, 23);
            this.OKNupp.TabIndex = 10;
            this.OKNupp.Text = "OK";
            this.OKNupp.UseVisualStyleBackColor = true;
            this.OKNupp.Click += new System.EventHandler(this.OKNupp_Click);
            //
            // VärvBoks
            //
            this.VärvBoks.Location = new System.Drawing.Point(12, 128);
            this.VärvBoks.Name = "VärvBoks";
            this.VärvBoks.Size = new System.Drawing.Size(150, 23);
            this.VärvBoks.TabIndex = 7;
            this.VärvBoks.Värv = 0;
            //
            // FontDlg
            //
            this.AcceptButton = this.OKNupp;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.LoobuNupp;
            this.ClientSize = new System.Drawing.Size(374, 335);
            this.Controls.Add(this.VärvBoks);
            this.Controls.Add(this.KirjasuurusLiitboks);
            this.Controls.Add(this.KirjasuurusPealdis);
            this.Controls.Add(this.KirjastiilLiitboks);
            this.Controls.Add(this.KirjastiilPealdis);
            this.Controls.Add(this.KirjatüüpPealdis);
            this.Controls.Add(this.KirjavärvPealdis);
            this.Controls.Add(this.LoobuNupp);
            this.Controls.Add(this.EfektidGrupiboks);
            this.Controls.Add(this.KirjatüüpLiitboks);
            this.Controls.Add(this.EelvaadeGrupiboks);
            this.Controls.Add(this.OKNupp);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FontDlg";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Font";
            this.Load += new System.EventHandler(this.Font_Load);
            this.EfektidGrupiboks.ResumeLayout(false);
            this.EfektidGrupiboks.PerformLayout();
            this.EelvaadeGrupiboks.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
