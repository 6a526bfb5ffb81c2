/*
 * Shows a fixed text about the program. Its "Więcej" submenu opens the donation and thanks forms,
 * and "Zamknij" closes this form. Each of the two sub-forms is created anew on each click and
 * shown modally.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace settings
{
	/// <summary>
	/// Formularz z opisem programu, z którego otwiera się Darowizna i Podziękowania.
	/// </summary>
	public class About : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.MenuItem menuItem4;

		public About()
		{
			InitializeComponent();
		}

		private void menuItem1_Click(object sender, System.EventArgs e)
		{
			// Only this form closes; a dialog opened from it has already returned by the time this
			// menu can be clicked.
			Close();
		}

		private void menuItem3_Click(object sender, System.EventArgs e)
		{
			// ShowDialog blocks until the donation form closes, so only one of these forms is open
			// at a time.
			Darowizna Dar = new Darowizna();
			Dar.ShowDialog();
		}

		private void menuItem4_Click(object sender, System.EventArgs e)
		{
			// Each click builds a new form, so nothing entered in a previous one is kept.
			Podziękowania Pod = new Podziękowania();
			Pod.ShowDialog();
		}

		#region Kod wygenerowany przez Projektanta formularzy Windows
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.label1 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add(this.menuItem1);
			this.mainMenu1.MenuItems.Add(this.menuItem2);
			// 
			// menuItem1
			// 
			this.menuItem1.Text = "Zamknij";
			this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
			// 
			// menuItem2
			// 
			this.menuItem2.MenuItems.Add(this.menuItem3);
			this.menuItem2.MenuItems.Add(this.menuItem4);
			this.menuItem2.Text = "Więcej";
			// 
			// menuItem3
			// 
			this.menuItem3.Text = "Przekaż darowiznę";
			this.menuItem3.Click += new System.EventHandler(this.menuItem3_Click);
			// 
			// menuItem4
			// 
			this.menuItem4.Text = "Podziękowania";
			this.menuItem4.Click += new System.EventHandler(this.menuItem4_Click);
			// 
			// label1
			// 
			this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right) 
				| System.Windows.Forms.AnchorStyles.Top) 
				| System.Windows.Forms.AnchorStyles.Left)));
			this.label1.Font = new System.Drawing.Font("Segoe Condensed", 8F, System.Drawing.FontStyle.Regular);
			this.label1.Location = new System.Drawing.Point(1, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(319, 186);
			this.label1.Text = "mSaldo\r\n\r\nSprawdza saldo rachunków przez kanał SMS banku i pokazuje je jako strony " +
				"panelu mSaldo w Sliding Panel: jedną stronę na każdy rachunek i sumę wszystkich sald.";
			// 
			// About
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(131F, 131F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(320, 186);
			this.Controls.Add(this.label1);
			this.Menu = this.mainMenu1;
			this.Name = "About";
			this.Text = "O programie";
			this.ResumeLayout(false);
		}
		#endregion
		#endregion
	}
}
