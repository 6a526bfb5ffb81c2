/*
 * Lists the entries of the CHome Plugins value, split on semicolons, so the user can choose which
 * entry the new panel should follow. Activating an item builds the new list with the added entry
 * inserted after it. It passes that string and the 1-based position back through Program's static
 * fields, then closes.
 */
using System;
using System.Collections.Generic;
using Microsoft.Win32;
using System.Windows.Forms;
using System.Windows;

namespace config
{
    public partial class lista : Form
    {
        /// <summary>
        /// Rebuilds the list from pocięte, appending the added entry right after the focused item
        /// and then the remaining items. For pocięte {A, B, C} with focus on B, the result is
        /// A;B;X;C, where X is the added entry.
        /// </summary>
        public String PełnaŚcieżka()
        {
            int index;
            String Plugins="";
            for (index = 0; index < pocięte.Length; index++)
            {
                if (index == 0)
                {
                    Plugins = Plugins + pocięte[index];
                }
                else
                {
                    Plugins = Plugins + ";" + pocięte[index];
                }
                if (index == listView1.FocusedItem.Index)
                {
                    Plugins = Plugins + ";mSaldo";
                    while (index < pocięte.Length - 1)
                    {
                        Plugins = Plugins + ";" + pocięte[index + 1];
                        index++;
                    }
                    return Plugins;
                }
            }

                // Reached only when the focused index lies past the end of pocięte.
                return "";
        }

        public string[] pocięte;
        public List<string> listaB = new List<string>();
        public lista(int lang)
       {
           InitializeComponent();
           if(lang!=415)
           {
               this.label1.Text = "This list contains all Sliding Panel plugins, grouped by columns. " +
                    "Choose panel under which will be added mSaldo. ";
               this.Text = "Panel list";
           }
           else
           {
               this.label1.Text = "To jest lista wszystkich dostępnych paneli Sliding Panel, które są " +
                    "ułożone kolumnami. Wybierz panel, pod którym zostanie dodany mSaldo.";
               this.Text = "Lista paneli";
           }
           RegistryKey rejestr = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("Software\\Microsoft\\CHome",true);

           // A missing value converts to an empty string, which leaves one empty segment and one
           // empty list item.
           String Plugins = System.Convert.ToString(rejestr.GetValue("Plugins"));

           int licznik = 0, liczbaŚrednik=0;
           String wypiszznak = "", skopiuj="";

           // Counting separators sizes pocięte: n semicolons give n+1 segments, so "A;B;C" gives
           // 3.
           for(int index=0; index<Plugins.Length; index++)
           {
               char i = Plugins[index];
               if (i.ToString() == ";")
               {
                   liczbaŚrednik++;
               }
           }
           pocięte = new String[liczbaŚrednik+1];
           // Runs one step past the end so the segment after the last separator is stored. Empty
           // segments are kept, so "A;;B" gives A, an empty item and B.
           for (int x = 0; x < Plugins.Length+1; x++)
           {
               wypiszznak = "";
               if (x < Plugins.Length)
               {
                   wypiszznak = Plugins[x].ToString();
                   // A separator closes the current segment and is cleared so that it is not
                   // copied into the next segment.
                   if (wypiszznak == ";")
                   {
                       pocięte[licznik] = skopiuj;
                       ListViewItem item1 = new ListViewItem();
                       item1.Text = skopiuj;
                       listView1.Items.Add(item1);
                       listaB.Add(skopiuj);
                       licznik++;
                       skopiuj = "";
                       wypiszznak = "";
                   }
                   skopiuj = skopiuj + wypiszznak;
               }
               else if (x == Plugins.Length)
               {
                   pocięte[liczbaŚrednik] = skopiuj;
                   ListViewItem item2 = new ListViewItem();
                   item2.Text = skopiuj;
                   listView1.Items.Add(item2);
                   listaB.Add(skopiuj);
                   break;
               }
           }

           rejestr.Close();
       }

        private void listView1_ItemActivate(object sender, EventArgs e)
        {
            Program.PełnaŚcieżka = PełnaŚcieżka();
            // Stored as a 1-based value, so the first item gives 1.
            Program.IndeksWyboru = listView1.FocusedItem.Index+1;
            Close();
        }
    }
}
