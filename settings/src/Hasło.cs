/*
 * Guards the settings form behind a password. The text typed by the user is encoded with
 * Obsługa.Inne.Encode and compared with the value "pass" stored under HKCU\Software\mSaldo. Only
 * an exact match opens the settings form.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace settings
{
	/// <summary>
	/// Formularz pytający o zapisane hasło przed otwarciem ustawień.
	/// </summary>
	public class Hasło : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox textHasło;

		public Hasło()
		{
			InitializeComponent();
		}

		/// <summary>
		/// A wrong password only shows a message and leaves this form open, so the user can try
		/// again any number of times.
		/// </summary>
		private void menuItem1_Click(object sender, System.EventArgs e)
		{
			// Zapisane hasło jest zakodowane w base64
			if (Obsługa.Inne.Encode(textHasło.Text) == Obsługa.Rejestr.OdczytajZRejestru(Obsługa.Rejestr.Klucz.HKCU, @"Software\mSaldo", "pass"))
			{
				// The settings form is modal, so this form stays open behind it and closes only
				// after the settings form returns.
				Ustawienia Ust = new Ustawienia();
				Ust.ShowDialog();
				Close();
			}
			else
				MessageBox.Show("Błędne hasło!");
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
			this.label1 = new System.Windows.Forms.Label();
			this.textHasło = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add(this.menuItem1);
			// 
			// menuItem1
			// 
			this.menuItem1.Text = "OK";
			this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Segoe Condensed", 8F, System.Drawing.FontStyle.Regular);
			this.label1.Location = new System.Drawing.Point(0, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(119, 18);
			this.label1.Text = "Hasło";
			// 
			// textHasło
			// 
			this.textHasło.Font = new System.Drawing.Font("Segoe Condensed", 8F, System.Drawing.FontStyle.Regular);
			this.textHasło.Location = new System.Drawing.Point(125, 0);
			this.textHasło.MaxLength = 6;
			this.textHasło.Name = "textHasło";
			this.textHasło.PasswordChar = '*';
			this.textHasło.Size = new System.Drawing.Size(111, 23);
			this.textHasło.TabIndex = 1;
			// 
			// Hasło
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(131F, 131F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(320, 186);
			this.Controls.Add(this.textHasło);
			this.Controls.Add(this.label1);
			this.Menu = this.mainMenu1;
			this.Name = "Hasło";
			this.Text = "Podaj hasło";
			this.ResumeLayout(false);
		}
		#endregion
		#endregion
	}
}
