namespace CNotepad.dialoog
{
    partial class SuumiDlg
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
            this.LoobuNupp = new System.Windows.Forms.Button();
            this.OKNupp = new System.Windows.Forms.Button();
            this.PealdisProtsent = new System.Windows.Forms.Label();
            this.TekstiboksSuum = new System.Windows.Forms.TextBox();
            this.PealdisSuum = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // LoobuNupp
            // 
            this.LoobuNupp.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.LoobuNupp.Location = new System.Drawing.Point(145, 46);
            this.LoobuNupp.Name = "LoobuNupp";
            this.LoobuNupp.Size = new System.Drawing.Size(75, 23);
            this.LoobuNupp.TabIndex = 4;
            this.LoobuNupp.Text = "Loobu";
            this.LoobuNupp.UseVisualStyleBackColor = true;
            // 
            // OKNupp
            // 
            this.OKNupp.Location = new System.Drawing.Point(145, 17);
            this.OKNupp.Name = "OKNupp";
            this.OKNupp.Size = new System.Drawing.Size(75, 23);
            this.OKNupp.TabIndex = 3;
            this.OKNupp.Text = "OK";
            this.OKNupp.UseVisualStyleBackColor = true;
            this.OKNupp.Click += new System.EventHandler(this.OKNupp_Click);
            // 
            // PealdisProtsent
            // 
            this.PealdisProtsent.AutoSize = true;
            this.PealdisProtsent.Location = new System.Drawing.Point(111, 27);
            this.PealdisProtsent.Name = "PealdisProtsent";
            this.PealdisProtsent.Size = new System.Drawing.Size(15, 13);
            this.PealdisProtsent.TabIndex = 2;
            this.PealdisProtsent.Text = "%";
            // 
            // TekstiboksSuum
            // 
            this.TekstiboksSuum.Location = new System.Drawing.Point(55, 24);
            this.TekstiboksSuum.Name = "TekstiboksSuum";
            this.TekstiboksSuum.Size = new System.Drawing.Size(50, 20);
            this.TekstiboksSuum.TabIndex = 1;
            // 
            // PealdisSuum
            // 
            this.PealdisSuum.AutoSize = true;
            this.PealdisSuum.Location = new System.Drawing.Point(12, 27);
            this.PealdisSuum.Name = "PealdisSuum";
            this.PealdisSuum.Size = new System.Drawing.Size(37, 13);
            this.PealdisSuum.TabIndex = 0;
            this.PealdisSuum.Text = "Suum:";
            // 
            // SuumiDlg
            // 
            this.AcceptButton = this.OKNupp;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.LoobuNupp;
            this.ClientSize = new System.Drawing.Size(232, 87);
            this.Controls.Add(this.LoobuNupp);
            this.Controls.Add(this.OKNupp);
            this.Controls.Add(this.PealdisProtsent);
            this.Controls.Add(this.TekstiboksSuum);
            this.Controls.Add(this.PealdisSuum);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SuumiDlg";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Suumi";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button LoobuNupp;
        private System.Windows.Forms.Button OKNupp;
        private System.Windows.Forms.Label PealdisProtsent;
        private System.Windows.Forms.TextBox TekstiboksSuum;
        private System.Windows.Forms.Label PealdisSuum;
    }
}
