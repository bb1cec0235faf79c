/*
 * Collects an author, a required title and a topic from a fixed list in a modal dialog.
 * OKNupp_Click closes with OK only when the title is non-empty, and the three read-only properties
 * then return the control texts.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace CNotepad.dialoog
{
    public class LisaTeemaDlg : Form
    {
        private Label Pealdis1;
        private TextBox AutorBoks;
        private Label Pealdis2;
        private TextBox PealkiriBoks;
        private Label Pealdis3;
        private ComboBox TeemaLiitboks;
        private Button OKNupp;
        private Button LoobuNupp;

        private System.ComponentModel.IContainer components = null;

        public LisaTeemaDlg()
        {
            this.InitializeComponent();

            // Preselects the first topic so Teema is never empty, because the DropDownList style
            // forbids typed text.
            this.TeemaLiitboks.SelectedIndex = 0;
        }

        private void OKNupp_Click(object sender, EventArgs e)
        {
            // Only an exactly empty title is refused. A title made of spaces passes, and the
            // author may stay empty.
            if (this.PealkiriBoks.Text == "")
            {
                MessageBox.Show("Pealkiri puudu!");
                this.PealkiriBoks.Focus();
            }
            else this.DialogResult = DialogResult.OK;
        }

        /***
         * Property'd
         ***/
        public string Autor
        {
            get { return this.AutorBoks.Text; }
        }

        public string Pealkiri
        {
            get { return this.PealkiriBoks.Text; }
        }

        public string Teema
        {
            // Returns the selected item's text, which is one of the four listed topics.
            get { return this.TeemaLiitboks.Text; }
        }

        /***
         * Komponentide tekitamine
         ***/
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.Pealdis1 = new System.Windows.Forms.Label();
            this.AutorBoks = new System.Windows.Forms.TextBox();
            this.Pealdis2 = new System.Windows.Forms.Label();
            this.PealkiriBoks = new System.Windows.Forms.TextBox();
            this.Pealdis3 = new System.Windows.Forms.Label();
            this.TeemaLiitboks = new System.Windows.Forms.ComboBox();
            this.OKNupp = new System.Windows.Forms.Button();
            this.LoobuNupp = new System.Windows.Forms.Button();
            this.SuspendLayout();
            //
            // Pealdis1
            //
            this.Pealdis1.AutoSize = true;
            this.Pealdis1.Location = new System.Drawing.Point(12, 24);
            this.Pealdis1.Name = "Pealdis1";
            this.Pealdis1.Size = new System.Drawing.Size(35, 13);
            this.Pealdis1.TabIndex = 0;
            this.Pealdis1.Text = "Autor:";
            //
            // AutorBoks
            //
            this.AutorBoks.Location = new System.Drawing.Point(62, 21);
            this.AutorBoks.Name = "AutorBoks";
            this.AutorBoks.Size = new System.Drawing.Size(210, 20);
            this.AutorBoks.TabIndex = 1;
            //
            // Pealdis2
            //
            this.Pealdis2.AutoSize = true;
            this.Pealdis2.Location = new System.Drawing.Point(12, 56);
            this.Pealdis2.Name = "Pealdis2";
            this.Pealdis2.Size = new System.Drawing.Size(44, 13);
            this.Pealdis2.TabIndex = 2;
            this.Pealdis2.Text = "Pealkiri:";
            //
            // PealkiriBoks
            //
            this.PealkiriBoks.Location = new System.Drawing.Point(62, 53);
            this.PealkiriBoks.Name = "PealkiriBoks";
            this.PealkiriBoks.Size = new System.Drawing.Size(210, 20);
            this.PealkiriBoks.TabIndex = 3;
            //
            // Pealdis3
            //
            this.Pealdis3.AutoSize = true;
            this.Pealdis3.Location = new System.Drawing.Point(12, 112);
            this.Pealdis3.Name = "Pealdis3";
            this.Pealdis3.Size = new System.Drawing.Size(43, 13);
            this.Pealdis3.TabIndex = 4;
            this.Pealdis3.Text = "Teema:";
            //
            // TeemaLiitboks
            //
            this.TeemaLiitboks.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.TeemaLiitboks.FormattingEnabled = true;
            this.TeemaLiitboks.Items.AddRange(new object[] {
            "C#",
            "C++",
            "Java",
            "C"});
            this.TeemaLiitboks.Location = new System.Drawing.Point(62, 109);
            this.TeemaLiitboks.Name = "TeemaLiitboks";
            this.TeemaLiitboks.Size = new System.Drawing.Size(210, 21);
            this.TeemaLiitboks.TabIndex = 5;
            //
            // OKNupp
            //
            this.OKNupp.Location = new System.Drawing.Point(116, 226);
            this.OKNupp.Name = "OKNupp";
            this.OKNupp.Size = new System.Drawing.Size(75, 23);
            this.OKNupp.TabIndex = 6;
            this.OKNupp.Text = "OK";
            this.OKNupp.UseVisualStyleBackColor = true;
            this.OKNupp.Click += new System.EventHandler(this.OKNupp_Click);
            //
            // LoobuNupp
            //
            this.LoobuNupp.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.LoobuNupp.Location = new System.Drawing.Point(197, 226);
            this.LoobuNupp.Name = "LoobuNupp";
            this.LoobuNupp.Size = new System.Drawing.Size(75, 23);
            this.LoobuNupp.TabIndex = 7;
            this.LoobuNupp.Text = "Loobu";
            this.LoobuNupp.UseVisualStyleBackColor = true;
            //
            // LisaTeemaDlg
            //
            this.AcceptButton = this.OKNupp;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.LoobuNupp;
            this.ClientSize = new System.Drawing.Size(284, 261);
            this.Controls.Add(this.LoobuNupp);
            this.Controls.Add(this.OKNupp);
            this.Controls.Add(this.TeemaLiitboks);
            this.Controls.Add(this.Pealdis3);
            this.Controls.Add(this.PealkiriBoks);
            this.Controls.Add(this.Pealdis2);
            this.Controls.Add(this.AutorBoks);
            this.Controls.Add(this.Pealdis1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LisaTeemaDlg";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Lisa teema";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
