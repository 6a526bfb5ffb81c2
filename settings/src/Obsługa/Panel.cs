/*
 * Rebuilds and updates the mSaldo panel entries under HKLM\Software\Microsoft\CHome.
 * UsuńWszystkieStrony wipes the mSaldo key and recreates it with fixed configuration values and a
 * CondensedPage subkey. UstawStatus reads the semicolon-separated Pages list, writes a Status
 * value into each listed page through Rejestr, then calls OdświeżPanel. The registry is the only
 * state these methods share.
 */
using System;
using Microsoft.Win32;
using settings.Obsługa;
using System.Windows.Forms;

namespace settings.Obsługa
{
    /// <summary>
    /// Klasa odpowiadająca za tworzenie paneli w rejestrze i obsługę Home Screen
    /// </summary>
    public static class Panel
    {
        /// <summary>
        /// Funkcja do usuwania wszystkich zarejestrowanych paneli
        /// </summary>
        public static void UsuńWszystkieStrony()
        {
            // The CHome key must already exist, and it is opened writable because subkeys are
            // deleted and created below it.
            RegistryKey rk = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\CHome", true);
            // Deleting a missing mSaldo key throws, so that error is ignored and the rebuild
            // starts from an empty key.
            try
            {
                rk.DeleteSubKeyTree("mSaldo");
            }
            catch { }
            rk.CreateSubKey("mSaldo").Close();
            try
            {
                rk.Close();
                // The parent handle is closed and the new subkey is reopened writable, so rk
                // refers to mSaldo for the value writes and the CondensedPage step.
                rk = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\CHome\mSaldo", true);
                rk.SetValue("CONDENSEDTITLE", "mSaldo");
                rk.SetValue("DataSource", @"Software\Microsoft\CHome\mSaldo");
                rk.SetValue("Disabled", 0);
                rk.SetValue("DisablePageCounter", 0);
                rk.SetValue("GUID", @"{F0A1B246-6E64-40cd-8E15-347D29FF6F18}");
                rk.SetValue("ICONPATHS", "2508;2508");
                rk.SetValue("Layout", "mSaldo");
                rk.SetValue("LocName", "mSaldo");
                // An empty Pages value means that no page subkeys are listed for UstawStatus.
                rk.SetValue("Pages", "");
                rk.SetValue("Updated", 0);
            }
            catch { }
            try
            {
                rk.CreateSubKey("CondensedPage").Close();
                rk.Close();
                rk = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\CHome\mSaldo\CondensedPage", true);
                rk.SetValue("PluginLabel", "mSaldo");
            }
            catch { }
            rk.Close();
        }

        public static void OdświeżHS()
        {
        }

        public static void OdświeżStronę(string nazwa_strony)
        {
        }

        /// <summary>
        /// Funkcja do odświeżania panela
        /// </summary>
        /// <param name="nazwa_panelu"></param>
        public static void OdświeżPanel(string nazwa_panelu)
        {
            // ZapiszDoRejestru writes under CHome\nazwa_panelu and creates the key if needed.
            // Updated is set to 1 and ends at 0, the value UsuńWszystkieStrony writes.
            Rejestr.ZapiszDoRejestru(Rejestr.Klucz.HKLM, nazwa_panelu, "Updated", 1);
            Rejestr.ZapiszDoRejestru(Rejestr.Klucz.HKLM, nazwa_panelu, "Updated", 0);
        }


        /// <summary>
        /// Funkcja do ustawienia statusu wszystkich paneli
        /// </summary>
        /// <param name="stat"></param>
        public static void UstawStatus(string stat)
        {
            string subpages = Rejestr.OdczytajZRejestru(Rejestr.Klucz.HKLM, "Software\\Microsoft\\CHome\\mSaldo", "Pages");
            // An empty Pages value splits into one empty entry, so the loop still runs once, for
            // the mSaldo key itself.
            string[] strony = subpages.Split(';');

            foreach (string strona in strony)
            {
                // ZapiszDoRejestru adds the CHome prefix to this relative path. For Pages "A;B",
                // Status goes to CHome\mSaldo\A and CHome\mSaldo\B.
                Rejestr.ZapiszDoRejestru(Rejestr.Klucz.HKLM, @"mSaldo\" + strona, "Status", stat);
            }
            
            OdświeżPanel("mSaldo");
        }
    }
}
