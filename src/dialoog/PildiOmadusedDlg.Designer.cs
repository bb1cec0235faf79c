namespace CNotepad.dialoog
{
    partial class PildiOmadusedDlg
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
            this.Pealdis1 = new System.Windows.Forms.Label();
            this.LaiusBoks = new System.Windows.Forms.TextBox();
            this.Pealdis2 = new System.Windows.Forms.Label();
            this.KõrgusBoks = new System.Windows.Forms.TextBox();
            this.OKNupp = new System.Windows.Forms.Button();
            this.LoobuNupp = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // Pealdis1
            // 
            this.Pealdis1.AutoSize = true;
            this.Pealdis1.Location = new System.Drawing.Point(12, 22);
            this.Pealdis1.Name = "Pealdis1";
            this.Pealdis1.Size = new System.Drawing.Size(35, 13);
            this.Pealdis1.TabIndex = 0;
            this.Pealdis1.Text = "Laius:";
            // 
            // LaiusBoks
            // 
            this.LaiusBoks.Location = new System.Drawing.Point(61, 19);
            this.LaiusBoks.Name = "LaiusBoks";
            this.LaiusBoks.Size = new System.Drawing.Size(70, 20);
            this.LaiusBoks.TabIndex = 1;
            // 
            // Pealdis2
            // 
            this.Pealdis2.AutoSize = true;
            this.Pealdis2.Location = new System.Drawing.Point(12, 52);
            this.Pealdis2.Name = "Pealdis2";
            this.Pealdis2.Size = new System.Drawing.Size(43, 13);
            this.Pealdis2.TabIndex = 2;
            this.Pealdis2.Text = "Kõrgus:";
            // 
            // KõrgusBoks
            // 
            this.KõrgusBoks.Location = new System.Drawing.Point(61, 49);
            this.KõrgusBoks.Name = "KõrgusBoks";
            this.KõrgusBoks.Size = new System.Drawing.Size(70, 20);
            this.KõrgusBoks.TabIndex = 3;
            // 
            // OKNupp
            // 
            this.OKNupp.Location = new System.Drawing.Point(154, 12);
            this.OKNupp.Name = "OKNupp";
            this.OKNupp.Size = new System.Drawing.Size(75, 23);
            this.OKNupp.TabIndex = 4;
            this.OKNupp.Text = "OK";
            this.OKNupp.UseVisualStyleBackColor = true;
            this.OKNupp.Click += new System.EventHandler(this.OKNupp_Click);
            // 
            // LoobuNupp
            // 
            this.LoobuNupp.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.LoobuNupp.Location = new System.Drawing.Point(154, 41);
            this.LoobuNupp.Name = "LoobuNupp";
            this.LoobuNupp.Size = new System.Drawing.Size(75, 23);
            this.LoobuNupp.TabIndex = 5;
            this.LoobuNupp.Text = "Loobu";
            this.LoobuNupp.UseVisualStyleBackColor = true;
            // 
            // PildiOmadusedDlg
            // 
            this.AcceptButton = this.OKNupp;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.LoobuNupp;
            this.ClientSize = new System.Drawing.Size(244, 131);
            this.Controls.Add(this.LoobuNupp);
            this.Controls.Add(this.OKNupp);
            this.Controls.Add(this.KõrgusBoks);
            this.Controls.Add(this.Pealdis2);
            this.Controls.Add(this.LaiusBoks);
            this.Controls.Add(this.Pealdis1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PildiOmadusedDlg";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Pildi omadused";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label Pealdis1;
        private System.Windows.Forms.TextBox LaiusBoks;
        private System.Windows.Forms.Label Pealdis2;
        private System.Windows.Forms.TextBox KõrgusBoks;
        private System.Windows.Forms.Button OKNupp;
        private System.Windows.Forms.Button LoobuNupp;
    }
}
