namespace CNotepad.dialoog
{
    partial class OtsiDlg
    {
        private System.ComponentModel.IContainer components = null;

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
            this.NuppLoobu = new System.Windows.Forms.Button();
            this.NuppOtsiJärgmist = new System.Windows.Forms.Button();
            this.MärkeRuutSamadTähed = new System.Windows.Forms.CheckBox();
            this.TekstiboksOtsitav = new System.Windows.Forms.TextBox();
            this.PealdisOtsitav = new System.Windows.Forms.Label();
            this.MärkeRuutTerveSõna = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // NuppLoobu
            // 
            this.NuppLoobu.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.NuppLoobu.Location = new System.Drawing.Point(197, 186);
            this.NuppLoobu.Name = "NuppLoobu";
            this.NuppLoobu.Size = new System.Drawing.Size(75, 23);
            this.NuppLoobu.TabIndex = 5;
            this.NuppLoobu.Text = "Loobu";
            this.NuppLoobu.UseVisualStyleBackColor = true;
            this.NuppLoobu.Click += new System.EventHandler(this.NuppLoobu_Click);
            // 
            // NuppOtsiJärgmist
            // 
            this.NuppOtsiJärgmist.Location = new System.Drawing.Point(116, 186);
            this.NuppOtsiJärgmist.Name = "NuppOtsiJärgmist";
            this.NuppOtsiJärgmist.Size = new System.Drawing.Size(75, 23);
            this.NuppOtsiJärgmist.TabIndex = 4;
            this.NuppOtsiJärgmist.Text = "Otsi järgmist";
            this.NuppOtsiJärgmist.UseVisualStyleBackColor = true;
            this.NuppOtsiJärgmist.Click += new System.EventHandler(this.NuppOtsiJärgmist_Click);
            // 
            // MärkeRuutSamadTähed
            // 
            this.MärkeRuutSamadTähed.AutoSize = true;
            this.MärkeRuutSamadTähed.Location = new System.Drawing.Point(15, 60);
            this.MärkeRuutSamadTähed.Name = "MärkeRuutSamadTähed";
            this.MärkeRuutSamadTähed.Size = new System.Drawing.Size(84, 17);
            this.MärkeRuutSamadTähed.TabIndex = 2;
            this.MärkeRuutSamadTähed.Text = "Tõstutundlik";
            this.MärkeRuutSamadTähed.UseVisualStyleBackColor = true;
            // 
            // TekstiboksOtsitav
            // 
            this.TekstiboksOtsitav.Location = new System.Drawing.Point(61, 13);
            this.TekstiboksOtsitav.Name = "TekstiboksOtsitav";
            this.TekstiboksOtsitav.Size = new System.Drawing.Size(211, 20);
            this.TekstiboksOtsitav.TabIndex = 1;
            this.TekstiboksOtsitav.TextChanged += new System.EventHandler(this.TekstiboksOtsitav_TextChanged);
            // 
            // PealdisOtsitav
            // 
            this.PealdisOtsitav.AutoSize = true;
            this.PealdisOtsitav.Location = new System.Drawing.Point(12, 16);
            this.PealdisOtsitav.Name = "PealdisOtsitav";
            this.PealdisOtsitav.Size = new System.Drawing.Size(43, 13);
            this.PealdisOtsitav.TabIndex = 0;
            this.PealdisOtsitav.Text = "Otsitav:";
            // 
            // MärkeRuutTerveSõna
            // 
            this.MärkeRuutTerveSõna.AutoSize = true;
            this.MärkeRuutTerveSõna.Location = new System.Drawing.Point(15, 83);
            this.MärkeRuutTerveSõna.Name = "MärkeRuutTerveSõna";
            this.MärkeRuutTerveSõna.Size = new System.Drawing.Size(80, 17);
            this.MärkeRuutTerveSõna.TabIndex = 3;
            this.MärkeRuutTerveSõna.Text = "Terve sõna";
            this.MärkeRuutTerveSõna.UseVisualStyleBackColor = true;
            // 
            // OtsiDlg
            // 
            this.AcceptButton = this.NuppOtsiJärgmist;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.NuppLoobu;
            this.ClientSize = new System.Drawing.Size(284, 221);
            this.Controls.Add(this.MärkeRuutTerveSõna);
            this.Controls.Add(this.NuppLoobu);
            this.Controls.Add(this.NuppOtsiJärgmist);
            this.Controls.Add(this.MärkeRuutSamadTähed);
            this.Controls.Add(this.TekstiboksOtsitav);
            this.Controls.Add(this.PealdisOtsitav);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OtsiDlg";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Otsi";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OtsiDlg_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button NuppLoobu;
        private System.Windows.Forms.Button NuppOtsiJärgmist;
        private System.Windows.Forms.CheckBox MärkeRuutSamadTähed;
        private System.Windows.Forms.TextBox TekstiboksOtsitav;
        private System.Windows.Forms.Label PealdisOtsitav;
        private System.Windows.Forms.CheckBox MärkeRuutTerveSõna;
    }
}
