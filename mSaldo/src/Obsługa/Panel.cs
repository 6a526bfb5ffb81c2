/*
 * Maintains a panel description in the registry under HKLM Software\Microsoft\CHome\mSaldo: a root
 * key with fixed values, a CondensedPage subkey, and page subkeys named in the semicolon-separated
 * Pages value. UsuńWszystkieStrony rebuilds the root with an empty Pages list. It must run before
 * DodajStronę, UstawStatus or UstawStan, which all read Pages and throw if it is absent.
 * DodajStronę appends the next numbered page, and UstawStatus, UstawStan and AnimacjaTekstu
 * rewrite values on existing pages. Those three call OdświeżPanel after their writes, which pulses
 * the Updated value.
 */
using System;
//---------------------
using Microsoft.Win32;
using System.Threading;


namespace mSaldo.Obsługa
{
    public static class Panel
    {
        public enum Stan
        {
            Wolny,
            Aktywny
        }

        public static void UsuńWszystkieStrony()
        {
            // Requires Software\Microsoft\CHome to exist: if it does not, OpenSubKey returns null
            // and the CreateSubKey call below throws, since it sits outside any try.
            RegistryKey HKLM = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\CHome", true);
            //usuń mSaldo
            try
            {
                // DeleteSubKeyTree throws when mSaldo is absent, as on a first run, and the empty
                // catch lets the rebuild continue. When it succeeds, all old page subkeys are
                // removed with the tree.
                HKLM.DeleteSubKeyTree("mSaldo");
            }
            catch { }
            //dodaj mSaldo
            HKLM.CreateSubKey("mSaldo").Close();
            //wybierz mSaldo
            try
            {
                // Each key is closed before HKLM is reassigned; the last one opened is closed at the end.
                HKLM.Close();
                // From here HKLM refers to the new mSaldo key, so each SetValue below lands there.
                HKLM = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\CHome\mSaldo", true);
                HKLM.SetValue("CONDENSEDTITLE", "mSaldo");
                HKLM.SetValue("DataSource", @"Software\Microsoft\CHome\mSaldo");
                HKLM.SetValue("Disabled", 0);
                HKLM.SetValue("DisablePageCounter", 0);
                HKLM.SetValue("GUID", "{F0A1B246-6E64-40cd-8E15-347D29FF6F18}");
                HKLM.SetValue("ICONPATHS", "2508;2508");
                HKLM.SetValue("Layout", "mSaldo");
                HKLM.SetValue("LocName", "mSaldo");
                // An empty Pages value is the no-pages state that DodajStronę recognises and
                // numbers from Page1.
                HKLM.SetValue("Pages", "");
                // Updated starts at 0, the same resting value OdświeżPanel leaves behind.
                HKLM.SetValue("Updated", 0);
            }
            catch { }
            //dodaj "CondensedPage"
            try
            {
                // CondensedPage is created while HKLM still refers to mSaldo, and only then is
                // HKLM reassigned to it.
                HKLM.CreateSubKey("CondensedPage").Close();
                //wybierz "CondensedPage"
                HKLM.Close();
                HKLM = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\CHome\mSaldo\CondensedPage", true);
                HKLM.SetValue("PluginLabel", "mSaldo");
                HKLM.SetValue("logo", @"Program Files\mSaldo\logo.png");
            }
            catch { }
            // Closes whichever key HKLM refers to last, normally CondensedPage.
            HKLM.Close();
        }

        /// <summary>
        /// Appends one page whose number is the last listed page's number plus one, so
        /// "Page1;Page2" becomes "Page1;Page2;Page3" and an empty list becomes "Page1". Only the
        /// last entry is read, so list order decides the number.
        /// </summary>
        public static void DodajStronę(Rachunki r)
        {
            // Reads pass the full path while the writes below pass paths relative to CHome,
            // because Rejestr's writer adds the Software\Microsoft\CHome\ prefix and its reader
            // does not.
            string temp = Rejestr.OdczytajZRejestru(Rejestr.Klucz.HKLM, @"Software\Microsoft\CHome\mSaldo","Pages");

            //ustal kolejny page

            string[] tab = temp.Split(';');
            int tabsize = tab.Length;
            int num_ost;
            // Substring(4) drops the four-letter "Page" prefix. An entry with no digits after it
            // makes Convert.ToInt16 throw, and numbers above 32767 overflow Int16.
            if (temp == "")
                num_ost = 0;
            else
                //konwersja znaków na int16 + offset
                num_ost = Convert.ToInt16(tab[tabsize - 1].Substring(4));
            //zwiększenie numeru
            num_ost++;

            //zapisanie nowej wartości w PAGES
            string secpage = "Page" + num_ost;
            // The separator is added only between entries, so a page added to an empty list gets
            // no leading ';'.
            if (temp == "")
                temp = temp + secpage;
            else
                temp = temp + ";" + secpage;
            Rejestr.ZapiszDoRejestru(Rejestr.Klucz.HKLM, "mSaldo", "Pages", temp);

            //dodaj page subkey
            Rejestr.StwórzKlucz(Rejestr.Klucz.HKLM, "mSaldo", secpage);
            //ustaw węzłowe wartości:
            Rejestr.ZapiszDoRejestru(Rejestr.Klucz.HKLM, @"mSaldo\" + secpage, "TEXT1", r.Linia1);
            Rejestr.ZapiszDoRejestru(Rejestr.Klucz.HKLM, @"mSaldo\" + secpage, "TEXT2", r.Linia2);
            Rejestr.ZapiszDoRejestru(Rejestr.Klucz.HKLM, @"mSaldo\" + secpage, "PICTURES", @"Program Files\mSaldo\" + r.Logo);
            Rejestr.ZapiszDoRejestru(Rejestr.Klucz.HKLM, @"mSaldo\" + secpage, "ACTIONURL", @"Program Files\mSaldo\mSaldo.exe");
            Rejestr.ZapiszDoRejestru(Rejestr.Klucz.HKLM, @"mSaldo\" + secpage, "Default", "");
            Rejestr.ZapiszDoRejestru(Rejestr.Klucz.HKLM, @"mSaldo\" + secpage, "GUID", "{2F710F22-9F19-43fa-8F35-9927D246B078}");
            Rejestr.ZapiszDoRejestru(Rejestr.Klucz.HKLM, @"mSaldo\" + secpage, "SK2TEXT", "Ustawienia");
            Rejestr.ZapiszDoRejestru(Rejestr.Klucz.HKLM, @"mSaldo\" + secpage, "SK2URL", @"Program Files\msaldo\settings.exe");
            // Each new page starts with the aktywny.png image, the same state
            // UstawStan(Stan.Aktywny) sets.
            Rejestr.ZapiszDoRejestru(Rejestr.Klucz.HKLM, @"mSaldo\" + secpage, "Stan", @"Program Files\msaldo\aktywny.png");
        }

        public static void OdświeżHS()
        {
        }

        public static void OdświeżStronę(string nazwa_strony)
        {
        }

        public static void OdświeżPanel(string nazwa_panelu)
        {
            //tu mogę odświeżyć już panel z mojego plugina
            Rejestr.ZapiszDoRejestru(Rejestr.Klucz.HKLM, nazwa_panelu, "Updated", 1);
            // Writing 1 and then 0 leaves Updated at 0 after each call, so every call changes the
            // value again. nazwa_panelu is a path relative to Software\Microsoft\CHome.
            Rejestr.ZapiszDoRejestru(Rejestr.Klucz.HKLM, nazwa_panelu, "Updated", 0);
        }

        public static void UstawStatus(string stat)
        {
            string temp = Rejestr.OdczytajZRejestru(Rejestr.Klucz.HKLM, @"Software\Microsoft\CHome\mSaldo", "Pages");
            // With an empty Pages value, Split returns one empty string, so the loop still runs
            // once with an empty page name.
            string[] tab = temp.Split(';');
            //petla cały czas od 0
            foreach (string str in tab)
            { Rejestr.ZapiszDoRejestru(Rejestr.Klucz.HKLM, @"mSaldo\" + str, "Status", stat); }

            OdświeżPanel("mSaldo");
        }

        public static void UstawStan(Stan stan)
        {
            string temp = Rejestr.OdczytajZRejestru(Rejestr.Klucz.HKLM, @"Software\Microsoft\CHome\mSaldo", "Pages");
            string[] tab = temp.Split(';');
            foreach (string str in tab)
            {
                // Only the two Stan members write anything. The chosen image path replaces Stan on
                // every listed page before a single refresh at the end.
                switch (stan)
                {
                    case Stan.Aktywny:
                        Rejestr.ZapiszDoRejestru(Rejestr.Klucz.HKLM, @"mSaldo\" + str, "Stan", @"Program Files\mSaldo\aktywny.png");
                        break;
                    case Stan.Wolny:
                        Rejestr.ZapiszDoRejestru(Rejestr.Klucz.HKLM, @"mSaldo\" + str, "Stan", @"Program Files\mSaldo\wolny.png");
                        break;
                }
            }
            OdświeżPanel("mSaldo");
        }

        public static void AnimacjaTekstu(string tekst, string strona, int linia)
        {
            string temp = "";
            switch (linia)
            {
                case 1:
                    for (int i = 0; i < tekst.Length; i++)
                    {
                        for (int j = 0; j < 5; j++)
                        {
                            switch (j)
                            {
                                 case 0:
                                Rejestr.ZapiszDoRejestru(Rejestr.Klucz.HKLM, @"mSaldo\" + strona, "TEXT1", temp + ".");
                                OdświeżPanel("mSaldo");
                                break;
                            case 1:
                                Rejestr.ZapiszDoRejestru(Rejestr.Klucz.HKLM, @"mSaldo\" + strona, "TEXT1", temp + "*");
                                OdświeżPanel("mSaldo");
                                break;
                            case 2:
                                Rejestr.ZapiszDoRejestru(Rejestr.Klucz.HKLM, @"mSaldo\" + strona, "TEXT1", temp + "+");
                                OdświeżPanel("mSaldo");
                                break;
                            case 3:
                                Rejestr.ZapiszDoRejestru(Rejestr.Klucz.HKLM, @"mSaldo\" + strona, "TEXT1", temp + "=");
                                OdświeżPanel("mSaldo");
                                break;
                            case 4:
                                Rejestr.ZapiszDoRejestru(Rejestr.Klucz.HKLM, @"mSaldo\" + strona, "TEXT1", temp + "$");
                                OdświeżPanel("mSaldo");
                                break;

                            }

                            // Each frame waits 25 ms, so the call blocks its thread for at least
                            // 125 ms per character, on top of one registry write and refresh per
                            // frame.
                            System.Threading.Thread.Sleep(25);
                        }
                        // A character joins the prefix only after its five frames, so the symbols
                        // stand in the place of the character about to appear.
                        temp += tekst[i];
                    }
                    // The final write shows the whole text with no trailing symbol; for an empty
                    // tekst it is the only write.
                    Rejestr.ZapiszDoRejestru(Rejestr.Klucz.HKLM, @"mSaldo\" + strona, "TEXT1", tekst);
                    OdświeżPanel("mSaldo");
                    break;
                // Case 2 repeats case 1 step for step but writes TEXT2.
                case 2:
                    for (int i = 0; i < tekst.Length; i++)
                    {
                        for (int j = 0; j < 5; j++)
                        {
                            switch (j)
                            {
                                 case 0:
                                Rejestr.ZapiszDoRejestru(Rejestr.Klucz.HKLM, @"mSaldo\" + strona, "TEXT2", temp + ".");
                                OdświeżPanel("mSaldo");
                                break;
                            case 1:
                                Rejestr.ZapiszDoRejestru(Rejestr.Klucz.HKLM, @"mSaldo\" + strona, "TEXT2", temp + "*");
                                OdświeżPanel("mSaldo");
                                break;
                            case 2:
                                Rejestr.ZapiszDoRejestru(Rejestr.Klucz.HKLM, @"mSaldo\" + strona, "TEXT2", temp + "+");
                                OdświeżPanel("mSaldo");
                                break;
                            case 3:
                                Rejestr.ZapiszDoRejestru(Rejestr.Klucz.HKLM, @"mSaldo\" + strona, "TEXT2", temp + "=");
                                OdświeżPanel("mSaldo");
                                break;
                            case 4:
                                Rejestr.ZapiszDoRejestru(Rejestr.Klucz.HKLM, @"mSaldo\" + strona, "TEXT2", temp + "$");
                                OdświeżPanel("mSaldo");
                                break;
                            }

                            System.Threading.Thread.Sleep(25);
                        }
                        temp += tekst[i];
                    }
                    Rejestr.ZapiszDoRejestru(Rejestr.Klucz.HKLM, @"mSaldo\" + strona, "TEXT2", tekst);
                    OdświeżPanel("mSaldo");
                    break;
            }
        }
    }
}
