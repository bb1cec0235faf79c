namespace CNotepad.dialoog
{
    partial class MidagiDlg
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
            this.Pealdis2 = new System.Windows.Forms.Label();
            this.Pealdis3 = new System.Windows.Forms.Label();
            this.SulgeNupp = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // Pealdis1
            // 
            this.Pealdis1.AutoSize = true;
            this.Pealdis1.Location = new System.Drawing.Point(56, 9);
            this.Pealdis1.Name = "Pealdis1";
            this.Pealdis1.Size = new System.Drawing.Size(162, 13);
            this.Pealdis1.TabIndex = 0;
            this.Pealdis1.Text = "Autoriõigus Mati Tamm 2016";
            // 
            // Pealdis2
            // 
            this.Pealdis2.AutoSize = true;
            this.Pealdis2.Location = new System.Drawing.Point(105, 28);
            this.Pealdis2.Name = "Pealdis2";
            this.Pealdis2.Size = new System.Drawing.Size(66, 13);
            this.Pealdis2.TabIndex = 1;
            this.Pealdis2.Text = "Versioon 1.0";
            // 
            // Pealdis3
            // 
            this.Pealdis3.AutoSize = true;
            this.Pealdis3.Location = new System.Drawing.Point(73, 46);
            this.Pealdis3.Name = "Pealdis3";
            this.Pealdis3.Size = new System.Drawing.Size(136, 13);
            this.Pealdis3.TabIndex = 2;
            this.Pealdis3.Text = "Kontakt: autor@mail.example";
            // 
            // SulgeNupp
            // 
            this.SulgeNupp.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.SulgeNupp.Location = new System.Drawing.Point(104, 126);
            this.SulgeNupp.Name = "SulgeNupp";
            this.SulgeNupp.Size = new System.Drawing.Size(75, 23);
            this.SulgeNupp.TabIndex = 3;
            this.SulgeNupp.Text = "Sulge";
            this.SulgeNupp.UseVisualStyleBackColor = true;
            // 
            // MidagiDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.SulgeNupp;
            this.ClientSize = new System.Drawing.Size(284, 161);
            this.Controls.Add(this.SulgeNupp);
            this.Controls.Add(this.Pealdis3);
            this.Controls.Add(this.Pealdis2);
            this.Controls.Add(this.Pealdis1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MidagiDlg";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Midagi";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label Pealdis1;
        private System.Windows.Forms.Label Pealdis2;
        private System.Windows.Forms.Label Pealdis3;
        private System.Windows.Forms.Button SulgeNupp;
    }
}
