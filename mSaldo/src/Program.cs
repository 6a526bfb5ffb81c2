/*
 * Runs one session: the panel state is set to Aktywny, settings are loaded, and ID and pass are
 * taken from the first two arguments or from the registry. A form asks for them when none are
 * stored. The message store named SMS is then found and its root folder opened into the public
 * static fields. If both ID and pass are non-empty, the mode chosen by DaneIUstawienia.Tryb runs.
 * The panel is set back to Wolny whether this ends normally or by an exception.
 */
#region Użyte Klasy

using System;
using System.Drawing.Imaging;
using System.Windows.Forms;

using MAPIdotnet;
using Microsoft.WindowsMobile.PocketOutlook;

using mSaldo.Obsługa;
using Panel = mSaldo.Obsługa.Panel;

#endregion

namespace mSaldo
{
    /// <summary>
    /// Klasa głowna programu.
    /// </summary>
    static class Program
    {

        #region Użyte zmienne

        public static bool wykonano = false;
        public static IMAPIMessageID właściwa_do_usunięcia = null;
        public static IMAPIMessageID raport = null;
        public static bool odebrano_raport = false;
        public static IMAPIMsgStore store = null;
        public static ulong data_pierwszego_smsa = 0;
        public static bool pierwszy_sms = false;
        public static bool pierwszy_obieg = false;
        public static DateTime data_wysłania;
        public static DateTime data_raportu;
        public static IMAPIFolder smsRootFolder;
        public static IMAPIMsgStore[] stores;
        public static MAPI m;

        #endregion

        #region Metoda Main

        [MTAThread]
        static void Main(string[] arg)
        {
            Inne.wyłącz_ten_pierdolony_waitcursor();
            Panel.UstawStan(Panel.Stan.Aktywny);
            try
            {
                DaneIUstawienia.WczytajUstawienia();
                // Both arguments are needed. With them the saved values are overridden, and Dane
                // then returns true at once, since neither is null.
                if (arg.Length > 1)
                {
                    DaneIUstawienia.ID = arg[0];
                    DaneIUstawienia.pass = arg[1];
                }

                if (!Dane())
                {
                    Dane_kanału_SMS form = new Dane_kanału_SMS();
                    form.ShowDialog();
                }

                m = new MAPI();
                stores = m.MessageStores;
                foreach (IMAPIMsgStore temp_store in stores)
                {
                    // The name is compared in upper case, so "sms" matches too, and with several
                    // matches the last one is kept.
                    if (temp_store.DisplayName.ToUpper() == "SMS")
                        store = temp_store;
                }
                if (store != null)
                {
                    smsRootFolder = store.RootFolder.OpenFolder();
                }

                if (DaneIUstawienia.pass != "" & DaneIUstawienia.ID != "")
                {
                    Tryb tryb;
                    // 0 gives Bezpieczny and 1 gives Szybki; any other value, such as 2, falls
                    // back to Bezpieczny.
                    switch (DaneIUstawienia.Tryb)
                    {
                        case (0):
                            tryb = new Bezpieczny();
                            break;
                        case (1):
                            tryb = new Szybki();
                            break;
                        default:
                            tryb = new Bezpieczny();
                            break;
                    }
                    tryb.Działaj();

                }
                Panel.UstawStan(Panel.Stan.Wolny);
            }
            catch
            {
                // Any exception ends Main here with no message, after the panel is set to Wolny.
                Panel.UstawStan(Panel.Stan.Wolny);
                return;
            }
        }

        #endregion

        #region Metoda Dane

        /// <summary>
        /// Metoda sprawdza czy dane o kontach bankowych sa już zapisane. Jeśli nie - zwraca wartość false.
        /// </summary>
        /// <returns></returns>
        public static bool Dane()
        {
            // Values already set, even empty ones, count as saved and skip the registry read.
            if (!(DaneIUstawienia.ID == null) & !(DaneIUstawienia.pass == null))
                return true;

            try
            {
                // OdczytajZRejestru throws when the key or value is missing, and the empty catch
                // then leaves ID and pass as they were.
                DaneIUstawienia.ID = Inne.Decode(Rejestr.OdczytajZRejestru(Rejestr.Klucz.HKCU, @"Software\mSaldo", "ID"));
                DaneIUstawienia.pass = Inne.Decode(Rejestr.OdczytajZRejestru(Rejestr.Klucz.HKCU, @"Software\mSaldo", "pass"));
            }
            catch { }

            if (DaneIUstawienia.ID == null || DaneIUstawienia.pass == null ||
            DaneIUstawienia.ID == "" || DaneIUstawienia.pass == "")
                return false;
            
            return true;
            
        }

        #endregion

    }
}
