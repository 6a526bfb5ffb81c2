/*
 * Collects the client number and SMS-channel password. When OK is chosen, it stores both in the
 * static fields DaneIUstawienia.ID and DaneIUstawienia.pass and then closes, so the code that
 * showed the form can read them afterwards.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace mSaldo
{
	/// <summary>
	/// Formularz pytający o numer klienta i hasło kanału SMS, gdy nie są zapisane.
	/// </summary>
	public class Dane_kanału_SMS : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		/// <summary>
		/// InitializeComponent caps this box at 8 characters and the password box at 6, and masks
		/// the password with '*'. Their TabIndex values of 1 and 2 fix the order in which the boxes
		/// are filled.
		/// </summary>
		private System.Windows.Forms.TextBox IDklienta;
		private System.Windows.Forms.TextBox Hasło;

		public Dane_kanału_SMS()
		{
			InitializeComponent();
		}

		private void menuItem1_Click(object sender, System.EventArgs e)
		{
			// An empty box stores an empty string here, not null.
			DaneIUstawienia.ID = IDklienta.Text;
			DaneIUstawienia.pass = Hasło.Text;
			// Closing is the only way the form ends, so its caller sees the values only after this
			// runs.
			Close();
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
			this.IDklienta = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.Hasło = new System.Windows.Forms.TextBox();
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
			this.label1.Text = "Numer klienta";
			// 
			// IDklienta
			// 
			this.IDklienta.Font = new System.Drawing.Font("Segoe Condensed", 8F, System.Drawing.FontStyle.Regular);
			this.IDklienta.Location = new System.Drawing.Point(125, 0);
			this.IDklienta.MaxLength = 8;
			this.IDklienta.Name = "IDklienta";
			this.IDklienta.Size = new System.Drawing.Size(111, 23);
			this.IDklienta.TabIndex = 1;
			// 
			// label2
			// 
			this.label2.Font = new System.Drawing.Font("Segoe Condensed", 8F, System.Drawing.FontStyle.Regular);
			this.label2.Location = new System.Drawing.Point(0, 29);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(119, 18);
			this.label2.Text = "Hasło kanału SMS";
			// 
			// Hasło
			// 
			this.Hasło.Font = new System.Drawing.Font("Segoe Condensed", 8F, System.Drawing.FontStyle.Regular);
			this.Hasło.Location = new System.Drawing.Point(125, 24);
			this.Hasło.MaxLength = 6;
			this.Hasło.Name = "Hasło";
			this.Hasło.PasswordChar = '*';
			this.Hasło.Size = new System.Drawing.Size(111, 23);
			this.Hasło.TabIndex = 2;
			// 
			// Dane_kanału_SMS
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(131F, 131F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(320, 186);
			this.Controls.Add(this.Hasło);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.IDklienta);
			this.Controls.Add(this.label1);
			this.Menu = this.mainMenu1;
			this.Name = "Dane_kanału_SMS";
			this.Text = "Dane kanału SMS";
			this.ResumeLayout(false);
		}
		#endregion
		#endregion
	}
}
