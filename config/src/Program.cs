/*
 * Runs a two-step setup after an installation check: the lista form lets the user pick where the
 * new panel goes, then the Update form writes it into the home screen. lista hands its result over
 * through the static PełnaŚcieżka and IndeksWyboru fields, so it must run and close before Update
 * is built.
 */
using Microsoft.Win32;
using System;
using System.Linq;
using System.Windows.Forms;

namespace config
{
    class Program
    {
        static public string PełnaŚcieżka;
        static public int IndeksWyboru;
        static void Main(string[] args)
        {
           
            RegistryKey lokalne_dane_komputera = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"Software\Microsoft");

            if(czy_jest_poprawnie_zainstalowane(@"HKEY_LOCAL_MACHINE\\\\Security\AppInstall\LorbeTo mSaldo"))
            {
                string[] subKeys;
                RegistryKey chome = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("Software\\Microsoft\\CHome");
                // Without the home screen's key there is no panel to add to.
                if (chome == null) return;
                subKeys = chome.GetSubKeyNames();

                // Skips both forms when CHome already has the subkey that Update creates from its
                // CONDENSEDTITLE constant, so a repeat run adds nothing.
                if (!subKeys.Contains("mSaldo"))
                {
                    Application.Run(new lista(Język()));
                    // If lista was closed without activating an item, the static fields are still
                    // null and 0 when they are passed here.
                    Application.Run(new Update(Język(), PełnaŚcieżka, IndeksWyboru));
                }
                chome.Close();
            }
            lokalne_dane_komputera.Close();
        }
       
        /// <summary>
        /// Shows a message and returns false when the key cannot be opened; otherwise compares the
        /// key's full name, as RegistryKey.ToString gives it, with nazwa.
        /// </summary>
        public static bool czy_jest_poprawnie_zainstalowane(string nazwa)
        {
            RegistryKey nazwa_aplikacji = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"Security\AppInstall\LorbeTo mSaldo");
            if (nazwa_aplikacji != null)
            {
                if (nazwa_aplikacji.ToString() == nazwa)
                {
                    return true;
                }
                else { return false; }
            }
            else
            {
                MessageBox.Show("Prorgam nie jest poprawnie zainstalowany, lub nie pochodzi z oryginalnej paczki! Konfiguracja zostanie przerwana!");
                return false;
            }
           
        }

        /// <summary>
        /// Maps DefaultLCID 1045 to 415 and anything else to 409; the forms show Polish text only
        /// for 415. A missing value converts to 0 and so gives 409.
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
    }
}
