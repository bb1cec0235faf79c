/*
 * Find-and-replace dialog that collects a search string, a replacement string and two check-box
 * options, and hands them to the wrapper given to the constructor whenever one of the three action
 * buttons is clicked. The buttons start disabled, and the text-changed handler keeps them enabled
 * only while the search box is non-empty. A close by the user or the cancel button only hides the
 * form, so the same instance and the values typed into it remain for its next showing.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace CNotepad.dialoog
{
	public class AsendaDlg : System.Windows.Forms.Form
	{
		/// <summary>
		/// Wrapper that receives every find and replace request; the dialog keeps no search state
		/// of its own.
		/// </summary>
		CNotepad.tekst.TekstiboksÜmbris m_cÜmbris;
		private System.Windows.Forms.CheckBox MärkeRuutTerveSõna;
		private System.Windows.Forms.Button NuppLoobu;
		private System.Windows.Forms.Button NuppOtsiJärgmist;
		private System.Windows.Forms.CheckBox MärkeRuutSamadTähed;
		private System.Windows.Forms.TextBox TekstiboksOtsitav;
		private System.Windows.Forms.Label PealdisOtsitav;
		private System.Windows.Forms.TextBox TekstiboksAsendaMilleks;
		private System.Windows.Forms.Label PealdisAsendaMilleks;
		private System.Windows.Forms.Button NuppAsenda;
		private System.Windows.Forms.Button NuppAsendaKõik;
		private System.ComponentModel.IContainer components = null;

		public AsendaDlg(CNotepad.tekst.TekstiboksÜmbris cÜmbris)
		{
			m_cÜmbris = cÜmbris;

			InitializeComponent();
			
			// All three action buttons start disabled because the search box is empty at
			// construction; TekstiboksOtsitav_TextChanged takes over from here.
			NuppOtsiJärgmist.Enabled = false;
			NuppAsenda.Enabled = false;
			NuppAsendaKõik.Enabled = false;
		}

		/// <summary>
		/// These four properties read the controls live, so each call sees what is on screen at
		/// that moment.
		/// </summary>
		public string Otsitav
		{
			get
			{
				return TekstiboksOtsitav.Text;
			}
		}

		public string AsendaMilleks
		{
			get
			{
				return TekstiboksAsendaMilleks.Text;
			}
		}

		public bool TerveSõna
		{
			get
			{
				return MärkeRuutTerveSõna.Checked;
			}
		}

		public bool SamadTähed
		{
			get
			{
				return MärkeRuutSamadTähed.Checked;
			}
		}

		private void TekstiboksOtsitav_TextChanged(object sender, EventArgs e)
		{
			// Only the empty string disables the buttons; a search text of a single space still
			// enables all three.
			if(TekstiboksOtsitav.Text == "")
			{
				NuppOtsiJärgmist.Enabled = false;
				NuppAsenda.Enabled = false;
				NuppAsendaKõik.Enabled = false;
			}
			else
			{
				NuppOtsiJärgmist.Enabled = true;
				NuppAsenda.Enabled = true;
				NuppAsendaKõik.Enabled = true;
			}
		}

		private void NuppOtsiJärgmist_Click(object sender, EventArgs e)
		{
			m_cÜmbris.OtsiJärgmist(Otsitav, SamadTähed, TerveSõna);
		}

		private void NuppAsenda_Click(object sender, EventArgs e)
		{
			m_cÜmbris.Asenda(Otsitav, AsendaMilleks, SamadTähed, TerveSõna);
		}

		private void NuppAsendaKõik_Click(object sender, EventArgs e)
		{
			m_cÜmbris.AsendaKõik(Otsitav, AsendaMilleks, SamadTähed, TerveSõna);
		}

		/// <summary>
		/// Cancelling a user's close keeps the form alive for reuse. Any other close (the
		/// application exiting, Windows shutting down) goes ahead.
		/// </summary>
		private void AsendaDlg_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (e.CloseReason != CloseReason.UserClosing) return;
			this.Hide();
			e.Cancel = true;
		}

		private void NuppLoobu_Click(object sender, EventArgs e)
		{
			this.Hide();
		}

		protected override void Dispose( bool disposing )
		{
			if(disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}

			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.MärkeRuutTerveSõna = new System.Windows.Forms.CheckBox();
			this.NuppLoobu = new System.Windows.Forms.Button();
			this.NuppOtsiJärgmist = new System.Windows.Forms.Button();
			this.MärkeRuutSamadTähed = new System.Windows.Forms.CheckBox();
			this.TekstiboksOtsitav = new System.Windows.Forms.TextBox();
			this.PealdisOtsitav = new System.Windows.Forms.Label();
			this.TekstiboksAsendaMilleks = new System.Windows.Forms.TextBox();
			this.PealdisAsendaMilleks = new System.Windows.Forms.Label();
			this.NuppAsenda = new System.Windows.Forms.Button();
			this.NuppAsendaKõik = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// MärkeRuutTerveSõna
			// 
			this.MärkeRuutTerveSõna.AutoSize = true;
			this.MärkeRuutTerveSõna.Location = new System.Drawing.Point(15, 105);
			this.MärkeRuutTerveSõna.Name = "MärkeRuutTerveSõna";
			this.MärkeRuutTerveSõna.Size = new System.Drawing.Size(80, 17);
			this.MärkeRuutTerveSõna.TabIndex = 5;
			this.MärkeRuutTerveSõna.Text = "Terve sõna";
			this.MärkeRuutTerveSõna.UseVisualStyleBackColor = true;
			// 
			// NuppLoobu
			// 
			this.NuppLoobu.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.NuppLoobu.Location = new System.Drawing.Point(197, 185);
			this.NuppLoobu.Name = "NuppLoobu";
			this.NuppLoobu.Size = new System.Drawing.Size(75, 23);
			this.NuppLoobu.TabIndex = 9;
			this.NuppLoobu.Text = "Loobu";
			this.NuppLoobu.UseVisualStyleBackColor = true;
			this.NuppLoobu.Click += new System.EventHandler(this.NuppLoobu_Click);
			// 
			// NuppOtsiJärgmist
			// 
			this.NuppOtsiJärgmist.Location = new System.Drawing.Point(116, 185);
			this.NuppOtsiJärgmist.Name = "NuppOtsiJärgmist";
			this.NuppOtsiJärgmist.Size = new System.Drawing.Size(75, 23);
			this.NuppOtsiJärgmist.TabIndex = 8;
			this.NuppOtsiJärgmist.Text = "Otsi Järgmist";
			this.NuppOtsiJärgmist.UseVisualStyleBackColor = true;
			this.NuppOtsiJärgmist.Click += new System.EventHandler(this.NuppOtsiJärgmist_Click);
			// 
			// MärkeRuutSamadTähed
			// 
			this.MärkeRuutSamadTähed.AutoSize = true;
			this.MärkeRuutSamadTähed.Location = new System.Drawing.Point(15, 82);
			this.MärkeRuutSamadTähed.Name = "MärkeRuutSamadTähed";
			this.MärkeRuutSamadTähed.Size = new System.Drawing.Size(84, 17);
			this.MärkeRuutSamadTähed.TabIndex = 4;
			this.MärkeRuutSamadTähed.Text = "Tõstutundlik";
			this.MärkeRuutSamadTähed.UseVisualStyleBackColor = true;
			// 
			// TekstiboksOtsitav
			// 
			this.TekstiboksOtsitav.Location = new System.Drawing.Point(98, 12);
			this.TekstiboksOtsitav.Name = "TekstiboksOtsitav";
			this.TekstiboksOtsitav.Size = new System.Drawing.Size(174, 20);
			this.TekstiboksOtsitav.TabIndex = 1;
			this.TekstiboksOtsitav.TextChanged += new System.EventHandler(this.TekstiboksOtsitav_TextChanged);
			// 
			// PealdisOtsitav
			// 
			this.PealdisOtsitav.AutoSize = true;
			this.PealdisOtsitav.Location = new System.Drawing.Point(12, 15);
			this.PealdisOtsitav.Name = "PealdisOtsitav";
			this.PealdisOtsitav.Size = new System.Drawing.Size(43, 13);
			this.PealdisOtsitav.TabIndex = 0;
			this.PealdisOtsitav.Text = "Otsitav:";
			// 
			// TekstiboksAsendaMilleks
			// 
			this.TekstiboksAsendaMilleks.Location = new System.Drawing.Point(98, 38);
			this.TekstiboksAsendaMilleks.Name = "TekstiboksAsendaMilleks";
			this.TekstiboksAsendaMilleks.Size = new System.Drawing.Size(174, 20);
			this.TekstiboksAsendaMilleks.TabIndex = 3;
			// 
			// PealdisAsendaMilleks
			// 
			this.PealdisAsendaMilleks.AutoSize = true;
			this.PealdisAsendaMilleks.Location = new System.Drawing.Point(12, 41);
			this.PealdisAsendaMilleks.Name = "PealdisAsendaMilleks";
			this.PealdisAsendaMilleks.Size = new System.Drawing.Size(80, 13);
			this.PealdisAsendaMilleks.TabIndex = 2;
			this.PealdisAsendaMilleks.Text = "Asenda milleks:";
			// 
			// NuppAsenda
			// 
			this.NuppAsenda.Location = new System.Drawing.Point(116, 156);
			this.NuppAsenda.Name = "NuppAsenda";
			this.NuppAsenda.Size = new System.Drawing.Size(75, 23);
			this.NuppAsenda.TabIndex = 6;
			this.NuppAsenda.Text = "Asenda";
			this.NuppAsenda.UseVisualStyleBackColor = true;
			this.NuppAsenda.Click += new System.EventHandler(this.NuppAsenda_Click);
			// 
			// NuppAsendaKõik
			// 
			this.NuppAsendaKõik.Location = new System.Drawing.Point(197, 156);
			this.NuppAsendaKõik.Name = "NuppAsendaKõik";
			this.NuppAsendaKõik.Size = new System.Drawing.Size(75, 23);
			this.NuppAsendaKõik.TabIndex = 7;
			this.NuppAsendaKõik.Text = "AsendaKõik";
			this.NuppAsendaKõik.UseVisualStyleBackColor = true;
			this.NuppAsendaKõik.Click += new System.EventHandler(this.NuppAsendaKõik_Click);
			// 
			// AsendaDlg
			// 
			this.AcceptButton = this.NuppOtsiJärgmist;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.NuppLoobu;
			this.ClientSize = new System.Drawing.Size(284, 221);
			this.Controls.Add(this.NuppAsendaKõik);
			this.Controls.Add(this.NuppAsenda);
			this.Controls.Add(this.TekstiboksAsendaMilleks);
			this.Controls.Add(this.PealdisAsendaMilleks);
			this.Controls.Add(this.MärkeRuutTerveSõna);
			this.Controls.Add(this.NuppLoobu);
			this.Controls.Add(this.NuppOtsiJärgmist);
			this.Controls.Add(this.MärkeRuutSamadTähed);
			this.Controls.Add(this.TekstiboksOtsitav);
			this.Controls.Add(this.PealdisOtsitav);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AsendaDlg";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Asenda";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.AsendaDlg_FormClosing);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
