/*
 * A settings form that loads its values from a key under the current user's registry hive when it
 * is built, lets the user edit them, and writes them back. A help label is updated whenever a
 * control gets focus. Each value gets a default first and is then read in its own try block, so a
 * value that is missing or fails to convert keeps that default. One save command checks the field
 * lengths, starts an executable at a fixed path with the ID and password as arguments, and then
 * saves; the other saves without checks. Each save overwrites all seven values and closes the
 * form.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Win32;

namespace settings
{
	public class Ustawienia : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox Hasło;
		private System.Windows.Forms.CheckBox checkZapamiętajDane;
		private System.Windows.Forms.CheckBox checkSumaSald;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.TextBox IDklienta;
		private System.Windows.Forms.ComboBox comboTryb;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label pomoc;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.MenuItem menuItem5;
		private System.Windows.Forms.MenuItem menuItem4;
		private System.Windows.Forms.CheckBox checkUkrywajSaldo;
		private System.Windows.Forms.TextBox textCzas;
	
		public Ustawienia()
		{
			InitializeComponent();

			// Ustawia wpisane dane
			IDklienta.Text = "";
			try	
			{
				// Any exception from reading or decoding is swallowed, which leaves the empty text
				// set above.
				IDklienta.Text = Obsługa.Inne.Decode(Obsługa.Rejestr.OdczytajZRejestru(Obsługa.Rejestr.Klucz.HKCU, @"Software\mSaldo", "ID"));
			}
			catch
			{}
			Hasło.Text = "";
			try
			{
				Hasło.Text = Obsługa.Inne.Decode(Obsługa.Rejestr.OdczytajZRejestru(Obsługa.Rejestr.Klucz.HKCU, @"Software\mSaldo", "pass"));
			}
			catch
			{}
			// Index 1 is the second entry added in InitializeComponent. A stored value that fails
			// to convert, or is out of range for the two entries, throws and is ignored, so this
			// default stays.
			comboTryb.SelectedIndex = 1;
			try
			{
				comboTryb.SelectedIndex = Convert.ToInt16(Obsługa.Rejestr.OdczytajZRejestru(Obsługa.Rejestr.Klucz.HKCU, @"Software\mSaldo", "tryb"));
			}
			catch
			{}
			checkSumaSald.Checked = true;
			try
			{
				// Flags are stored as numbers: "1" becomes 1 and then true, and "0" becomes false.
				// A non-numeric value throws, and the default stays.
				checkSumaSald.Checked = Convert.ToBoolean(Convert.ToInt16(Obsługa.Rejestr.OdczytajZRejestru(Obsługa.Rejestr.Klucz.HKCU, @"Software\mSaldo", "suma")));
			}
			catch
			{}
			checkZapamiętajDane.Checked = false;
			try
			{
				checkZapamiętajDane.Checked = Convert.ToBoolean(Convert.ToInt16(Obsługa.Rejestr.OdczytajZRejestru(Obsługa.Rejestr.Klucz.HKCU, @"Software\mSaldo", "save")));
			}
			catch
			{}
			checkUkrywajSaldo.Checked = false;
			try
			{
				checkUkrywajSaldo.Checked = Convert.ToBoolean(Convert.ToInt16(Obsługa.Rejestr.OdczytajZRejestru(Obsługa.Rejestr.Klucz.HKCU, @"Software\mSaldo", "ukrywajSaldo")));
			}
			catch{}
			textCzas.Text = "60";
			try
			{
				textCzas.Text = Obsługa.Rejestr.OdczytajZRejestru(Obsługa.Rejestr.Klucz.HKCU, @"Software\mSaldo", "czas");
			}
			catch
			{}
			// This is needed because, when the loaded value equals the false default, no change
			// event fires and the time box would otherwise stay visible.
			if (checkUkrywajSaldo.Checked)
				textCzas.Visible = true;
			else if (!checkUkrywajSaldo.Checked)
				textCzas.Visible = false;
		}

		/// <summary>
		/// Saving happens only when the ID has exactly 8 characters and the password exactly 6;
		/// otherwise a message is shown and the form stays open. Because these lengths equal the
		/// MaxLength of the two text boxes, only shorter input is rejected. The program is started
		/// before any value is written.
		/// </summary>
		private void menuItem1_Click(object sender, System.EventArgs e)
		{
			if (IDklienta.Text.Length == 8)
			{
				if (Hasło.Text.Length == 6)
				{
					RegistryKey k = Registry.CurrentUser.CreateSubKey(@"Software\mSaldo");
					// Uruchamia i wysyła dane programu
					System.Diagnostics.Process.Start(@"Program Files\mSaldo\mSaldo.exe", IDklienta.Text + " " + Hasło.Text);
					// Zapisuje dane do rejestru
					if (checkZapamiętajDane.Checked)
					{
						// The two values are encoded only when the user chooses to remember them.
						// Otherwise both are overwritten with empty strings, which clears any
						// values stored earlier.
						k.SetValue("ID", Obsługa.Inne.Encode(IDklienta.Text));
						k.SetValue("pass", Obsługa.Inne.Encode(Hasło.Text));
					}
					else
					{
						k.SetValue("ID", "");
						k.SetValue("pass", "");
					}
					k.SetValue("tryb", comboTryb.SelectedIndex, RegistryValueKind.DWord);
					k.SetValue("save", Convert.ToInt16(checkZapamiętajDane.Checked), RegistryValueKind.DWord);
					k.SetValue("suma", Convert.ToInt16(checkSumaSald.Checked), RegistryValueKind.DWord);
					// A time that does not parse as a short, such as "abc" or "40000", is stored
					// as 60. A value like "-5" parses and is stored unchanged.
					k.SetValue("czas", short.TryParse(textCzas.Text, out short czas) ? czas : 60, RegistryValueKind.DWord);
					k.SetValue("ukrywajSaldo", Convert.ToInt16(checkUkrywajSaldo.Checked), RegistryValueKind.DWord);
					// Zamyka ustawienia
					k.Close();
					Close();
				}
				else
					MessageBox.Show("Hasło dla kanału SMS musi mieć długość 6 znaków!");
			}
			else
				MessageBox.Show("ID użytkownika musi mieć długość 8 znaków!");		
		}

		/// <summary>
		/// Any index other than 0 or 1, such as -1 when nothing is selected, leaves the help text
		/// unchanged.
		/// </summary>
		private void comboTryb_GotFocus(object sender, System.EventArgs e)
		{
			// Pomoc
			if (comboTryb.SelectedIndex == 0)
				pomoc.Text = Pomoc.TrybBezpieczny;
			else if (comboTryb.SelectedIndex == 1)
				pomoc.Text = Pomoc.TrybSzybki;		
		}

		private void IDklienta_GotFocus(object sender, System.EventArgs e)
		{
			// Pomoc
			pomoc.Text = Pomoc.ID;	
		}

		private void Hasło_GotFocus(object sender, System.EventArgs e)
		{
			// Pomoc
			pomoc.Text = Pomoc.Hasło;
		}

		private void checkZapamiętajDane_GotFocus(object sender, System.EventArgs e)
		{
			// Pomoc
			pomoc.Text = Pomoc.Zapisz;
		}

		private void checkSumaSald_GotFocus(object sender, System.EventArgs e)
		{
			// Pomoc
			pomoc.Text = Pomoc.Suma;		
		}


		/// <summary>
		/// This also fires when the constructor sets the index, so the help text already shows the
		/// loaded mode before any control gets focus.
		/// </summary>
		private void comboTryb_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Pomoc
			if (comboTryb.SelectedIndex == 0)
				pomoc.Text = Pomoc.TrybBezpieczny;
			else if (comboTryb.SelectedIndex == 1)
				pomoc.Text = Pomoc.TrybSzybki;
		}

		private void menuItem3_Click(object sender, System.EventArgs e)
		{
			Close();		
		}

		/// <summary>
		/// Writes the same seven values as menuItem1_Click but skips the length checks and does not
		/// start the program, so an ID or password of any length is saved.
		/// </summary>
		private void menuItem4_Click(object sender, System.EventArgs e)
		{
			RegistryKey k = Registry.CurrentUser.CreateSubKey(@"Software\mSaldo");
			// Zapisuje dane do rejestru
			if (checkZapamiętajDane.Checked)
			{
				k.SetValue("ID", Obsługa.Inne.Encode(IDklienta.Text));
				k.SetValue("pass", Obsługa.Inne.Encode(Hasło.Text));
			}
			else
			{
				k.SetValue("ID", "");
				k.SetValue("pass", "");
			}
			k.SetValue("tryb", comboTryb.SelectedIndex, RegistryValueKind.DWord);
			k.SetValue("save", Convert.ToInt16(checkZapamiętajDane.Checked), RegistryValueKind.DWord);
			k.SetValue("suma", Convert.ToInt16(checkSumaSald.Checked), RegistryValueKind.DWord);
			k.SetValue("czas", short.TryParse(textCzas.Text, out short czas) ? czas : 60, RegistryValueKind.DWord);
			k.SetValue("ukrywajSaldo", Convert.ToInt16(checkUkrywajSaldo.Checked), RegistryValueKind.DWord);
			// Zamyka ustawienia
			k.Close();
			Close();
		}

		private void menuItem5_Click(object sender, System.EventArgs e)
		{
			About Opr = new About();
			Opr.ShowDialog();
		}

		/// <summary>
		/// This only shows or hides the time box; its text is kept and is saved even while the box
		/// is hidden.
		/// </summary>
		private void checkUkrywajSaldo_CheckStateChanged(object sender, System.EventArgs e)
		{
			if (checkUkrywajSaldo.Checked)
				textCzas.Visible = true;
			else if (!checkUkrywajSaldo.Checked)
			{
				textCzas.Visible = false;
			}
		}

		private void checkUkrywajSaldo_GotFocus(object sender, System.EventArgs e)
		{
			// Pomoc
			pomoc.Text = Pomoc.UkrywajSaldo;
		}

		private void textCzas_GotFocus(object sender, System.EventArgs e)
		{
			// Pomoc
			pomoc.Text = Pomoc.Czas;		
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
			this.menuItem5 = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.label1 = new System.Windows.Forms.Label();
			this.IDklienta = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.Hasło = new System.Windows.Forms.TextBox();
			this.checkZapamiętajDane = new System.Windows.Forms.CheckBox();
			this.checkSumaSald = new System.Windows.Forms.CheckBox();
			this.comboTryb = new System.Windows.Forms.ComboBox();
			this.label3 = new System.Windows.Forms.Label();
			this.pomoc = new System.Windows.Forms.Label();
			this.checkUkrywajSaldo = new System.Windows.Forms.CheckBox();
			this.textCzas = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add(this.menuItem1);
			this.mainMenu1.MenuItems.Add(this.menuItem2);
			// 
			// menuItem1
			// 
			this.menuItem1.Text = "Zapisz i uruchom";
			this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
			// 
			// menuItem2
			// 
			this.menuItem2.MenuItems.Add(this.menuItem5);
			this.menuItem2.MenuItems.Add(this.menuItem4);
			this.menuItem2.MenuItems.Add(this.menuItem3);
			this.menuItem2.Text = "Więcej";
			// 
			// menuItem5
			// 
			this.menuItem5.Text = "O programie";
			this.menuItem5.Click += new System.EventHandler(this.menuItem5_Click);
			// 
			// menuItem4
			// 
			this.menuItem4.Text = "Zapisz i zamknij";
			this.menuItem4.Click += new System.EventHandler(this.menuItem4_Click);
			// 
			// menuItem3
			// 
			this.menuItem3.Text = "Zamknij";
			this.menuItem3.Click += new System.EventHandler(this.menuItem3_Click);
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
			this.IDklienta.Multiline = true;
			this.IDklienta.Name = "IDklienta";
			this.IDklienta.Size = new System.Drawing.Size(111, 23);
			this.IDklienta.TabIndex = 1;
			this.IDklienta.GotFocus += new System.EventHandler(this.IDklienta_GotFocus);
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
			this.Hasło.Multiline = true;
			this.Hasło.Name = "Hasło";
			this.Hasło.Size = new System.Drawing.Size(111, 23);
			this.Hasło.TabIndex = 3;
			this.Hasło.GotFocus += new System.EventHandler(this.Hasło_GotFocus);
			// 
			// checkZapamiętajDane
			// 
			this.checkZapamiętajDane.Font = new System.Drawing.Font("Segoe Condensed", 8F, System.Drawing.FontStyle.Regular);
			this.checkZapamiętajDane.Location = new System.Drawing.Point(0, 52);
			this.checkZapamiętajDane.Name = "checkZapamiętajDane";
			this.checkZapamiętajDane.Size = new System.Drawing.Size(145, 27);
			this.checkZapamiętajDane.TabIndex = 4;
			this.checkZapamiętajDane.Text = "Zapamiętaj dane";
			this.checkZapamiętajDane.GotFocus += new System.EventHandler(this.checkZapamiętajDane_GotFocus);
			// 
			// checkSumaSald
			// 
			this.checkSumaSald.Font = new System.Drawing.Font("Segoe Condensed", 8F, System.Drawing.FontStyle.Regular);
			this.checkSumaSald.Location = new System.Drawing.Point(0, 80);
			this.checkSumaSald.Name = "checkSumaSald";
			this.checkSumaSald.Size = new System.Drawing.Size(212, 27);
			this.checkSumaSald.TabIndex = 5;
			this.checkSumaSald.Text = "Suma wszystkich sald";
			this.checkSumaSald.GotFocus += new System.EventHandler(this.checkSumaSald_GotFocus);
			// 
			// comboTryb
			// 
			this.comboTryb.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Left)));
			this.comboTryb.Items.Add("Bezpieczny");
			this.comboTryb.Items.Add("Szybki");
			this.comboTryb.Location = new System.Drawing.Point(171, 107);
			this.comboTryb.Name = "comboTryb";
			this.comboTryb.Size = new System.Drawing.Size(146, 21);
			this.comboTryb.TabIndex = 8;
			this.comboTryb.SelectedIndexChanged += new System.EventHandler(this.comboTryb_SelectedIndexChanged);
			this.comboTryb.GotFocus += new System.EventHandler(this.comboTryb_GotFocus);
			// 
			// label3
			// 
			this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Left)));
			this.label3.Location = new System.Drawing.Point(115, 107);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(50, 22);
			this.label3.Text = "Tryb:";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// pomoc
			// 
			this.pomoc.Anchor = (((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right) 
				| System.Windows.Forms.AnchorStyles.Left));
			this.pomoc.Font = new System.Drawing.Font("Segoe Condensed", 6F, System.Drawing.FontStyle.Regular);
			this.pomoc.Location = new System.Drawing.Point(4, 134);
			this.pomoc.Name = "pomoc";
			this.pomoc.Size = new System.Drawing.Size(310, 52);
			// 
			// checkUkrywajSaldo
			// 
			this.checkUkrywajSaldo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Left)));
			this.checkUkrywajSaldo.Font = new System.Drawing.Font("Segoe Condensed", 8F, System.Drawing.FontStyle.Regular);
			this.checkUkrywajSaldo.Location = new System.Drawing.Point(151, 52);
			this.checkUkrywajSaldo.Name = "checkUkrywajSaldo";
			this.checkUkrywajSaldo.Size = new System.Drawing.Size(126, 24);
			this.checkUkrywajSaldo.TabIndex = 6;
			this.checkUkrywajSaldo.Text = "Ukrywaj saldo";
			this.checkUkrywajSaldo.CheckStateChanged += new System.EventHandler(this.checkUkrywajSaldo_CheckStateChanged);
			this.checkUkrywajSaldo.GotFocus += new System.EventHandler(this.checkUkrywajSaldo_GotFocus);
			// 
			// textCzas
			// 
			this.textCzas.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Left)));
			this.textCzas.Font = new System.Drawing.Font("Segoe Condensed", 8F, System.Drawing.FontStyle.Regular);
			this.textCzas.Location = new System.Drawing.Point(283, 51);
			this.textCzas.Name = "textCzas";
			this.textCzas.Size = new System.Drawing.Size(35, 25);
			this.textCzas.TabIndex = 7;
			this.textCzas.GotFocus += new System.EventHandler(this.textCzas_GotFocus);
			// 
			// Ustawienia
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(131F, 131F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(320, 186);
			this.Controls.Add(this.textCzas);
			this.Controls.Add(this.checkUkrywajSaldo);
			this.Controls.Add(this.pomoc);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.comboTryb);
			this.Controls.Add(this.checkSumaSald);
			this.Controls.Add(this.checkZapamiętajDane);
			this.Controls.Add(this.Hasło);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.IDklienta);
			this.Controls.Add(this.label1);
			this.Menu = this.mainMenu1;
			this.Name = "Ustawienia";
			this.Text = "Ustawienia";
			this.ResumeLayout(false);
		}
		#endregion
		#endregion
	}
}
