/*
 * Registers a new home screen panel in the registry and makes the shell reload it, all inside the
 * Update constructor, so the form appears only after the work is done. The constructor builds the
 * panel's key under Software\Microsoft\CHome with its page and CondensedPage subkeys, and writes
 * the caller's plugin list into two Plugins values. It then has a SystemWM subclass chosen by
 * JakieOdświeżanie edit the home screen file. Each subclass ends by calling SHOnPluginDataChange.
 */
using Microsoft.Win32;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml;

namespace config
{
    public partial class Update : Form
    {
        public static int lang;

        /// <summary>
        /// Shell call that tells the home screen a plugin's data changed; updateHomeScreen passes
        /// it the GUIDHS plugin id.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("aygshell.dll", SetLastError = true)]
        public static extern int SHOnPluginDataChange(ref Guid pclsidPlugin);

        /// <summary>
        /// Folder of the running executable; the Professional path looks for default.plg and
        /// ATPluginInstaller.exe here.
        /// </summary>
        public string ścieżka_programu = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName);
        /// <summary>
        /// Returns the first of two relative paths that exists as a file, or an empty string when
        /// neither does; the result is stored as both ACTIONURL and SK2URL on the page key.
        /// </summary>
        public string określ_ścieżkę()
        {
            if (File.Exists("Program Files\\mSaldo\\settings.exe"))
            {
                return "Program Files\\mSaldo\\settings.exe";
            }
            else if (File.Exists("Storage Card\\Program Files\\SlidingAlbums\\SlidingAlbums.exe"))
            {
                return "Storage Card\\Program Files\\SlidingAlbums\\SlidingAlbums.exe";
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Same mapping as Program.Język: 415 selects the Polish texts, and any other DefaultLCID
        /// gives 409.
        /// </summary>
        public static int Język()
        {
            int kod_języka;
            RegistryKey registry = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("nls");
            object lang = registry.GetValue("DefaultLCID");
            registry.Close();
            kod_języka = Convert.ToInt16(lang);
            if (kod_języka == 1045) { return 415; }
            else return 409;
        }

        /// <summary>
        /// Chooses the GUID stored on the panel key by the same DefaultXML test that
        /// JakieOdświeżanie uses. Main returns before Update is built when CHome is missing, so k
        /// is not null on that path.
        /// </summary>
        public static string GUIDMAIN()
        {
            RegistryKey k = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("Software\\Microsoft\\CHome");
            string[] subKeys = k.GetValueNames();
            k.Close();
            if (subKeys.Contains("DefaultXML"))
            {
                return "{F0A1B246-6E64-40cd-8E15-347D29FF6F18}";
            }
            else
            {
                return "{C5A51777-B837-447d-8947-FAF3FF9D570B}";
            }
        }

        /// <summary>
        /// ścieżka is the full semicolon-separated plugin list built by lista, and indeks_wyboru is
        /// its 1-based position; the lang argument is replaced by a fresh Język() read.
        /// </summary>
        public Update(int lang, string ścieżka, int indeks_wyboru)
        {
            InitializeComponent();

            lang = Język();

            // Everything starts hidden with Close disabled; each step below reveals its label and
            // OK mark when it finishes.
            this.label1.Visible = false;
            this.label2.Visible = false;
            this.label3.Visible = false;
            this.label4.Visible = false;
            this.label5.Visible = false;
            this.label6.Visible = false;
            this.menuItem1.Enabled = false;

            if (lang == 415)
            {
                TEXT11 = "Konfiguracja";
                TEXT21 = "Pierwsze uruchomienie";
            }
            else
            {
                TEXT11 = "Configuration";
                TEXT21 = "First run";
            }
            this.label1.Visible = true;


            RegistryKey chome;

            // CreateSubKey opens the subkey when it already exists, so a rerun reuses the same key
            // instead of failing.
            chome = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("Software\\Microsoft\\CHome", true);
            chome.CreateSubKey(CONDENSEDTITLE);
            chome.Close();

            RegistryKey komponent;

            // strona, the page subkey named by Pages, stays open until all page values are written
            // further down.
            komponent = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("Software\\Microsoft\\CHome\\" + CONDENSEDTITLE, true);
            RegistryKey strona = komponent.CreateSubKey(Pages);

            // The panel key's values name the page subkey, point DataSource back at this same key
            // path and reset Updated to 0; Disabled and DisablePageCounter are written as DWORDs.
            komponent.SetValue("CONDENSEDTITLE", CONDENSEDTITLE);
            komponent.SetValue("GUID", GUIDMAIN(), RegistryValueKind.String);

            komponent.SetValue("ICONPATHS", ICONPATHS, RegistryValueKind.String);
            komponent.SetValue("LocName", LocName, RegistryValueKind.String);
            komponent.SetValue("Pages", Pages, RegistryValueKind.String);
            komponent.SetValue("Disabled", Disabled, RegistryValueKind.DWord);
            komponent.SetValue("DisablePageCounter", DisablePageCounter, RegistryValueKind.DWord);
            komponent.SetValue("DataSource", "Software\\Microsoft\\CHome\\" + CONDENSEDTITLE, RegistryValueKind.String);
            komponent.SetValue("Updated", 0, RegistryValueKind.DWord);
            komponent.SetValue("Layout", CONDENSEDTITLE, RegistryValueKind.String);

            komponent.Close();

            RegistryKey cpage = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("Software\\Microsoft\\CHome\\" + CONDENSEDTITLE, true);

            cpage.CreateSubKey("CondensedPage");
            cpage.Close();

            RegistryKey cpages = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("Software\\Microsoft\\CHome\\" + CONDENSEDTITLE + "\\CondensedPage", true);
            cpages.SetValue("PluginLabel", CONDENSEDTITLE);
            cpages.SetValue("logo", "Program Files\\mSaldo\\logo.png");
            cpages.Close();

            strona.SetValue(ACTIONURL, określ_ścieżkę(), RegistryValueKind.String);
            strona.SetValue(Default, Default1, RegistryValueKind.String);
            strona.SetValue(GUID, GUID1, RegistryValueKind.String);
            strona.SetValue(PICTURES, PICTURES1, RegistryValueKind.String);
            strona.SetValue(SK2TEXT, SK2TEXT1, RegistryValueKind.String);
            
            if(lang==415)
            {
                strona.SetValue(TEXT2, "Pierwsze uruchomienie", RegistryValueKind.String);
            }
            else
            {
                strona.SetValue(TEXT2, "First run", RegistryValueKind.String);
            }
            

            strona.SetValue(TITLETEXT, TITLETEXT1, RegistryValueKind.String);
            strona.SetValue(SK2URL, określ_ścieżkę(), RegistryValueKind.String);
            strona.SetValue(TEXT1, TEXT11, RegistryValueKind.String);
            strona.Close();

            komponent.Close();

            RegistryKey chome1;
            chome1 = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("Software\\Microsoft\\CHome", true);
            // ścieżka replaces the Plugins list in both CHome and Security\CHome\DefaultSettings.
            // It must not be null, because RegistryKey.SetValue throws ArgumentNullException for a
            // null value.
            chome1.SetValue("Plugins", ścieżka);
            chome1.Close();

            RegistryKey chome2;
            chome2 = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("Security\\CHome\\DefaultSettings", true);
            chome2.SetValue("Plugins", ścieżka);
            chome2.Close();

            chome1.Close();
            
            this.label4.Visible = true;
            this.label2.Visible = true;

            // The strategy receives the plugin list, this program's folder and the chosen 1-based
            // position.
            SystemWM wm = JakieOdświeżanie();
            wm.updateHomeScreenXML(ścieżka, ścieżka_programu,indeks_wyboru);

            this.label5.Visible = true;
            this.label3.Visible = true;
            this.label6.Visible = true;
            this.menuItem1.Enabled = true;

            // This message box appears before the form itself, because Application.Run displays
            // the form only after this constructor returns.
            if (lang != 415)
            {
                MessageBox.Show("mSaldo was added to Sliding Panel.");
            }
            else
            {
               MessageBox.Show("mSaldo został dodany do Sliding Panel. Miłej zabawy ;)");
            }
        }

       

        private void menuItem1_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        /// <summary>
        /// A DefaultXML value under CHome selects WindowsMobileProfessional; without it,
        /// WindowsMobileStandard is used.
        /// </summary>
        private SystemWM JakieOdświeżanie()
        {
            RegistryKey chome;

            chome = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("Software\\Microsoft\\CHome");
            string[] subKeys = chome.GetValueNames();
            chome.Close();

            if (subKeys.Contains("DefaultXML"))
            {
                return new WindowsMobileProfessional();
            }
            else
            {
                return new WindowsMobileStandard();
            }
        }

        /// <summary>
        /// Base for the two refresh strategies: each override edits its own home screen file and
        /// then calls updateHomeScreen.
        /// </summary>
        private abstract class SystemWM
        {

            abstract public void updateHomeScreenXML(string ścieżka, string ścieżkadopliku, int indeks);

            /// <summary>
            /// GUIDHS must stay in a braced form that the Guid constructor accepts, or this throws
            /// before the shell is notified.
            /// </summary>
            public void updateHomeScreen()
            {

                Guid g = new Guid(GUIDHS);
                config.Update.SHOnPluginDataChange(ref g);         //dodakje poinformuje
            }                                               //system o potrzebie
        }                                                   //odświeżenia

        private class WindowsMobileProfessional : SystemWM
        {
            /// <summary>
            /// Writes indeks into the first position element of default.plg in the program folder,
            /// saves it, runs ATPluginInstaller.exe on it and notifies the shell once the installer
            /// exits. For example, picking the third list entry gives indeks 3 and the element text
            /// "3".
            /// </summary>
            public override void updateHomeScreenXML(string ścieżka, string ścieżkadopliku, int indeks)
            {
                XmlDocument xd = new XmlDocument();
                xd.Load(ścieżkadopliku + "\\default.plg");
                XmlNodeList elem = xd.GetElementsByTagName("position");
                    elem[0].InnerText = indeks.ToString();
                    xd.Save(ścieżkadopliku + "\\default.plg");


                    ProcessStartInfo info = new ProcessStartInfo(ścieżkadopliku + "\\ATPluginInstaller.exe", " -i default.plg");
                    Process p = Process.Start(info);
                    // Polls every 50 ms until the installer exits, blocking this thread so that
                    // the shell is notified only after installation.
                    while (true)
                    {
                        if (p.HasExited)
                            break;

                        Thread.Sleep(50);
                    }
                updateHomeScreen();
            }
        }

        private class WindowsMobileStandard : SystemWM
        {
            /// <summary>
            /// Loads the home screen XML named by the Scheme value under HKCU\ControlPanel\Home and
            /// finds the plugin element whose clsid equals GUIDHS. It replaces that element's
            /// Plugins Order attribute with ścieżka unless Order already holds the plugin's own
            /// entry name. The resulting Order is copied into the CHome Plugins value, and the file
            /// is saved only if Order changed.
            /// </summary>
            public override void updateHomeScreenXML(string ścieżka, string ścieżkadopliku, int indeks)
            {
                string HomeScreenXML = "";
                Boolean dodano_path = false;
                RegistryKey k = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("ControlPanel\\Home", false);
                if (k != null)
                {
                    HomeScreenXML = k.GetValue("Scheme", "").ToString();
                    k.Close();
                }

                if (HomeScreenXML.Length > 0 && File.Exists(HomeScreenXML))
                {
                    try
                    {
                        // load the the XML file
                        XmlDocument doc = new XmlDocument();
                        doc.Load(HomeScreenXML);


                        // Loop through the XML file
                        for (XmlElement elm = (XmlElement)doc.SelectSingleNode("home/plugin"); elm != null; elm = (XmlElement)elm.SelectSingleNode("following-sibling::*[1]"))
                        {
                            if (elm.HasAttribute("clsid"))
                            {
                                XmlAttribute clsid = elm.GetAttributeNode("clsid");

                                if (clsid != null)
                                {
                                    if (clsid.Value == GUIDHS)
                                    {
                                        // Get plugin data
                                        XmlElement plugins = (XmlElement)elm.SelectSingleNode("Plugins");

                                        if (plugins != null && plugins.HasAttribute("Order"))
                                        {

                                            // Get order attribute
                                            clsid = plugins.GetAttributeNode("Order");

                                            //dodanie pliku do wtyczek wyświetlanych w trybie ekranu startowego     

                                            if (clsid != null)
                                            {
                                                Microsoft.Win32.RegistryKey lokalne_dane_komputera;
                                                Microsoft.Win32.RegistryKey chome;

                                               
                                                lokalne_dane_komputera = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft", true);
                                                chome = lokalne_dane_komputera.OpenSubKey("CHome", true);

                                                // An IndexOf below 0 means the entry is absent, so
                                                // Order is overwritten and the file is marked for
                                                // saving. Otherwise the existing Order is kept and
                                                // only copied to the registry.
                                                if (clsid.Value.IndexOf("mSaldo") < 0)
                                                {
                                                    clsid.Value = ścieżka;
                                                    dodano_path = true;
                                                }
                                                chome.SetValue("Plugins", clsid.Value, RegistryValueKind.String);
                                                lokalne_dane_komputera.Close();
                                                chome.Close();
                                                lokalne_dane_komputera = null;
                                                chome = null;

                                            }
                                        }
                                    }

                                }
                            }
                        }

                        //Save the XML File if Changed
                        if (dodano_path)
                        {
                            // The attributes are saved and set to Normal so that a read-only file
                            // can be overwritten, then restored after the save.
                            FileInfo fi = new FileInfo(HomeScreenXML);

                            var attr = fi.Attributes;
                            fi.Attributes = FileAttributes.Normal;        //set File attribute to Normal

                            doc.Save(HomeScreenXML);
                            fi.Attributes = attr;
                        }

                    }
                    catch (Exception) { }
                }
                // Runs after the try block, so the shell is notified even when the file is missing
                // or a step inside the try threw.
                updateHomeScreen();
            }
        }
    }

    public partial class Update : Form
    {
        private string TEXT11 = "Konfiguracja";
        private string TEXT21 = "Pierwsze uruchomienie";

        /// <summary>
        /// Used as the panel's subkey name under CHome, as its CONDENSEDTITLE and Layout values and
        /// as the CondensedPage label.
        /// </summary>
        private const string CONDENSEDTITLE = "mSaldo";
        /// <summary>
        /// Plugin id that is matched against each plugin element's clsid in the Scheme XML and
        /// passed to SHOnPluginDataChange.
        /// </summary>
        private const string GUIDHS = "{E9267CAB-02EE-4f37-8216-6BF6A8FF5A71}";
        private const string ICONPATHS = "2508;2508";
        public const string LocName = "mSaldo";
        private const string Pages = "Page1";
        private const int Disabled = 0;
        private const int DisablePageCounter = 0;

        private const string Default1 = "";
        private const string GUID1 = "{2F710F22-9F19-43fa-8F35-9927D246B078}";
        private const string PICTURES1 = "Program Files\\mSaldo\\mbank.png";
        private const string SK2TEXT1 = "mSaldo";
        private const string TITLETEXT1 = "mSaldo";

        /// <summary>
        /// Value names written under the page subkey; each is paired with a content constant above
        /// or with a computed value.
        /// </summary>
        const string ACTIONURL = "ACTIONURL",
                     Default = "Default",
                     GUID = "GUID",
                     PICTURES = "PICTURES",
                     SK2TEXT = "SK2TEXT",
                     SK2URL = "SK2URL",
                     TEXT1 = "TEXT1",
                     TEXT2 = "TEXT2",
                     TITLETEXT = "TITLETEXT";
    }
}
