namespace CNotepad.dialoog
{
    partial class LõikDlg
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
            this.ReamurdmineMärkeruut = new System.Windows.Forms.CheckBox();
            this.JoondusLiitboks = new System.Windows.Forms.ComboBox();
            this.JoondusPealdis = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // LoobuNupp
            // 
            this.LoobuNupp.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.LoobuNupp.Location = new System.Drawing.Point(197, 108);
            this.LoobuNupp.Name = "LoobuNupp";
            this.LoobuNupp.Size = new System.Drawing.Size(75, 23);
            this.LoobuNupp.TabIndex = 4;
            this.LoobuNupp.Text = "Loobu";
            this.LoobuNupp.UseVisualStyleBackColor = true;
            // 
            // OKNupp
            // 
            this.OKNupp.Location = new System.Drawing.Point(116, 108);
            this.OKNupp.Name = "OKNupp";
            this.OKNupp.Size = new System.Drawing.Size(75, 23);
            this.OKNupp.TabIndex = 3;
            this.OKNupp.Text = "OK";
            this.OKNupp.UseVisualStyleBackColor = true;
            this.OKNupp.Click += new System.EventHandler(this.OKNupp_Click);
            // 
            // ReamurdmineMärkeruut
            // 
            this.ReamurdmineMärkeruut.AutoSize = true;
            this.ReamurdmineMärkeruut.Location = new System.Drawing.Point(15, 46);
            this.ReamurdmineMärkeruut.Name = "ReamurdmineMärkeruut";
            this.ReamurdmineMärkeruut.Size = new System.Drawing.Size(91, 17);
            this.ReamurdmineMärkeruut.TabIndex = 2;
            this.ReamurdmineMärkeruut.Text = "Reamurdmine";
            this.ReamurdmineMärkeruut.UseVisualStyleBackColor = true;
            // 
            // JoondusLiitboks
            // 
            this.JoondusLiitboks.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.JoondusLiitboks.FormattingEnabled = true;
            this.JoondusLiitboks.Items.AddRange(new object[] {
            "Vasak",
            "Kesk",
            "Parem",
            "Rööp"});
            this.JoondusLiitboks.Location = new System.Drawing.Point(68, 10);
            this.JoondusLiitboks.Name = "JoondusLiitboks";
            this.JoondusLiitboks.Size = new System.Drawing.Size(204, 21);
            this.JoondusLiitboks.TabIndex = 1;
            // 
            // JoondusPealdis
            // 
            this.JoondusPealdis.AutoSize = true;
            this.JoondusPealdis.Location = new System.Drawing.Point(12, 13);
            this.JoondusPealdis.Name = "JoondusPealdis";
            this.JoondusPealdis.Size = new System.Drawing.Size(50, 13);
            this.JoondusPealdis.TabIndex = 0;
            this.JoondusPealdis.Text = "Joondus:";
            // 
            // LõikDlg
            // 
            this.AcceptButton = this.OKNupp;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.LoobuNupp;
            this.ClientSize = new System.Drawing.Size(284, 141);
            this.Controls.Add(this.LoobuNupp);
            this.Controls.Add(this.OKNupp);
            this.Controls.Add(this.ReamurdmineMärkeruut);
            this.Controls.Add(this.JoondusLiitboks);
            this.Controls.Add(this.JoondusPealdis);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LõikDlg";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Lõik";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button LoobuNupp;
        private System.Windows.Forms.Button OKNupp;
        private System.Windows.Forms.CheckBox ReamurdmineMärkeruut;
        private System.Windows.Forms.ComboBox JoondusLiitboks;
        private System.Windows.Forms.Label JoondusPealdis;
    }
}
