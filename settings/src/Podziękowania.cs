/*
 * A Windows Forms dialog that shows a fixed multi-line credits text in one label and closes
 * through its single OK menu command. The label is anchored to all four edges, so it resizes with
 * the form.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace settings
{
	public class Podziękowania : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.MenuItem menuItem1;
	
		public Podziękowania()
		{
			InitializeComponent();
		}

		/// <summary>
		/// This handler is wired to the only menu item; it just closes the form, with nothing saved
		/// or returned.
		/// </summary>
		private void menuItem1_Click(object sender, System.EventArgs e)
		{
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
			this.label1 = new System.Windows.Forms.Label();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.SuspendLayout();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add(this.menuItem1);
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
			this.label1.Text = "Do powstania tego programu przyczynili się:\r\n\r\nJan Przykładowy - pomysłodawca\r\n\r\nAdam" +
				" Testowy (tester01) - beta tester\r\n\r\nJa - główny twórca :)\r\n\r\n";
			// 
			// menuItem1
			// 
			this.menuItem1.Text = "OK";
			this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
			// 
			// Podziękowania
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(131F, 131F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(320, 186);
			this.Controls.Add(this.label1);
			this.Menu = this.mainMenu1;
			this.Name = "Podziękowania";
			this.Text = "Podziękowania";
			this.ResumeLayout(false);
		}
		#endregion
		#endregion
	}
}
