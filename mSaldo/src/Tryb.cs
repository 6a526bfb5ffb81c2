/*
 * Sends a request SMS, polls the SMS receive folder through MAPI for the reply from the same
 * number, turns the reply's subject into account pages on Panel, and then can hide the balance
 * after a countdown. Tryb holds the shared parsing, summing and hiding steps, and its two
 * subclasses differ only in how they poll. Bezpieczny asks for a delivery report and accepts
 * replies only after that report is seen; Szybki accepts replies at once. Polling state lives in
 * static Program fields (odebrano_raport, data_pierwszego_smsa, pierwszy_sms, pierwszy_obieg,
 * wykonano, właściwa_do_usunięcia), so it carries over between calls.
 */
using System;
using System.Threading;
using System.Windows.Forms;

using MAPIdotnet;
using Microsoft.WindowsMobile.PocketOutlook;

using mSaldo.Obsługa;
using Panel = mSaldo.Obsługa.Panel;

namespace mSaldo
{
    /// <summary>
    /// Abstrakcyjna klasa Tryb.
    /// </summary>
    public abstract class Tryb
    {
        #region Atrybuty Klasy

        /// <summary>
        /// Running total built up by ObliczSaldo. It is never reset in this class, so each call
        /// adds onto whatever earlier calls accumulated.
        /// </summary>
        private static double saldo = 0.0;
        /// <summary>
        /// Subject of the message being parsed, kept in a static field shared by all callers of
        /// DodajStrony.
        /// </summary>
        private static string tmp;

        #endregion

        #region Metody

        /// <summary>
        /// Abstrakcyjna metoda klasy.
        /// </summary>
        public abstract void Działaj();

        #region Metoda DodajStrony

        /// <summary>
        /// Rebuilds the panel pages from one reply. An "EFT" subject becomes a single Nieznane page
        /// split into two lines. A "Wiadomosc 1 z 1." subject gets one page for each recognised
        /// account keyword. Any other subject shows a message and asks the application to exit.
        /// </summary>
        public static void DodajStrony(IMAPIMessage message)
        {

            tmp = message.Subject;

            Rachunki rach = null;
            // Records the reply's id so that the polling loop in Działaj deletes this message
            // after handling it.
            Program.właściwa_do_usunięcia = message.MessageID;
            Panel.UsuńWszystkieStrony();
            if (tmp.Contains(@"EFT"))
            {
                rach = new Nieznane();

                // Splits at the midpoint and leaves out the character at index Length/2. Example:
                // for length 10, linia1 is characters 0 to 4 and linia2 starts at index 6.
                string linia1 = tmp.Substring(0, (tmp.Length / 2));
                string linia2 = tmp.Substring((tmp.Length / 2) + 1);

                rach.Linia1 = linia1;
                rach.Linia2 = linia2;
                Panel.DodajStronę(rach);
                rach = null;
                return;
            }
            else if (tmp.Contains(@"Wiadomosc 1 z 1."))
            {
                // Removes the prefix together with its trailing space, so that the split sees only
                // account data words.
                tmp = tmp.Replace(@"Wiadomosc 1 z 1. ", "");
                // Splits on single spaces; two spaces in a row produce an empty entry, which moves
                // the fixed offsets used below.
                string[] lines = tmp.Split(' ');
                for (int i = 0; i < lines.Length; i++)
                {
                    // Data is read at fixed offsets after the keyword. Words i+3 to i+5 make
                    // Linia1, words i+6 to i+9 make Linia2, and words i+8 and i+9 are taken as
                    // amount and currency. Example: lines[i+8] = "12.50" adds 12.5 to the total.
                    // There must be at least nine words after the keyword, or the indexing throws.
                    switch (lines[i])
                    {
                        case "eKONTO":
                            rach = new eKONTO();
                            rach.Linia1 = lines[i + 3] + " " + lines[i + 4] + " " + lines[i + 5];
                            rach.Linia2 = lines[i + 6] + " " + lines[i + 7] + " " + lines[i + 8] + " " + lines[i + 9];

                            ObliczSaldo(lines[i + 8], lines[i + 9]);

                            Panel.DodajStronę(rach);
                            rach = null;
                            break;

                        case "izzyKONTO":
                            rach = new izzyKonto();
                            rach.Linia1 = lines[i + 3] + " " + lines[i + 4] + " " + lines[i + 5];
                            rach.Linia2 = lines[i + 6] + " " + lines[i + 7] + " " + lines[i + 8] + " " + lines[i + 9];

                            ObliczSaldo(lines[i + 8], lines[i + 9]);

                            Panel.DodajStronę(rach);
                            rach = null;
                            break;

                        case "eMAX":
                            // A following "plus" moves every offset by one, so the amount and
                            // currency come from i+9 and i+10.
                            if (lines[i + 1] == "plus")
                            {
                                rach = new eMAX_PLUS();
                                rach.Linia1 = lines[i + 4] + " " + lines[i + 5] + " " + lines[i + 6];
                                rach.Linia2 = lines[i + 7] + " " + lines[i + 8] + " " + lines[i + 9] + " " + lines[i + 10];

                                ObliczSaldo(lines[i + 9], lines[i + 10]);

                                Panel.DodajStronę(rach);
                                rach = null;
                            }
                            else
                            {
                                rach = new eMAX();
                                rach.Linia1 = lines[i + 3] + " " + lines[i + 4] + " " + lines[i + 5];
                                rach.Linia2 = lines[i + 6] + " " + lines[i + 7] + " " + lines[i + 8] + " " + lines[i + 9];

                                ObliczSaldo(lines[i + 8], lines[i + 9]);

                                Panel.DodajStronę(rach);
                                rach = null;
                            }
                            break;
                    }
                }
                return;
            }
            else
            {
                MessageBox.Show("Przepraszamy. Aktualnie wspierany jest tylko jeden SMS zwrotny.");
                Application.Exit();
            }
        }

        #endregion 

        #region Metody ObliczSaldo

        /// <summary>
        /// Metoda odpowiedzialna za wpisywanie sumy ptanoci do rejestru.
        /// </summary>
        /// <param name="liczba">Liczba posiadanych pieniędzy.</param>
        /// <param name="waluta">Rodzaj waluty.</param>
        public static void ObliczSaldo(string liczba, string waluta)
        {
            // When Suma is set, each call adds its amount to saldo and rewrites the registry value
            // "Suma". After the last account, that value holds the total of every account parsed
            // so far, followed by the currency of the latest call only.
            if (DaneIUstawienia.Suma)
            {
                // The amount is parsed with pl-PL, where ',' is the decimal separator, so '.' is
                // swapped first. Example: "1234.56" becomes "1234,56", which parses to 1234.56.
                liczba = liczba.Replace('.', ',');
                saldo += double.Parse(liczba, new System.Globalization.CultureInfo("pl-PL"));
                Rejestr.ZapiszDoRejestru(Rejestr.Klucz.HKLM, @"mSaldo\CondensedPage", "Suma", "Łączne saldo: " + saldo + " " + waluta);
            }
            else
            {
                Rejestr.ZapiszDoRejestru(Rejestr.Klucz.HKLM, @"mSaldo\CondensedPage", "Suma", "");
            }
        }

        #endregion

        #region Metoda UkrywanieSalda

        /// <summary>
        /// Runs only if UkryjSaldo is set and Czas is above zero. It blocks the calling thread for
        /// Czas seconds, then replaces all pages with one Ukryte page, clears the registry sum and
        /// restores the earlier status.
        /// </summary>
        public static void UkrywanieSalda()
        {
            if (DaneIUstawienia.UkryjSaldo)
            {
                int tik = DaneIUstawienia.Czas;
                if (tik > 0)
                {
                    // Saves the current status before the countdown overwrites it, so it can be
                    // put back afterwards.
                    string status = Rejestr.OdczytajZRejestru(Rejestr.Klucz.HKLM, @"Software\Microsoft\CHome\mSaldo\Page1", "Status");
                    // Example: with Czas = 3, the status shows 3, 2 and 1, each followed by a
                    // one-second sleep, and the loop exits when tik reaches 0.
                    while (true)
                    {
                        if (tik == 0)
                            break;
                        Panel.UstawStatus("Ukrycie salda za: " + tik + " sekund");
                        tik--;
                        Thread.Sleep(1000);
                    }
                    Panel.UsuńWszystkieStrony();
                    Rachunki rach = new Ukryte();
                    rach.Linia1 = "Saldo ukryte";
                    rach.Linia2 = "";
                    Panel.DodajStronę(rach);
                    Rejestr.ZapiszDoRejestru(Rejestr.Klucz.HKLM, @"mSaldo\CondensedPage", "Suma", "");
                    Panel.UstawStatus(status);
                    Panel.AnimacjaTekstu("Saldo ukryte", "Page1", 1);
                }
            }
        }

        #endregion

        #endregion 
    }

    #region Klasa Bezpieczny

    /// <summary>
    /// Klasa odpowiedzialna za działanie aplikacji w trybie bezpiecznym.
    /// </summary>
    public class Bezpieczny : Tryb
    {
        /// <summary>
        /// Metoda klasy odpowiedzialna za działanie trybu.
        /// </summary>
        public override void Działaj()
        {
            // The request body is "1#" + ID + "#" + pass. The same number is matched later in
            // report subjects and reply senders.
            SmsMessage smsMessage = new SmsMessage("601362265", "1#" + DaneIUstawienia.ID + "#" + DaneIUstawienia.pass);
            // With a delivery report requested, the loop below waits until the report arrives
            // before it accepts any reply.
            smsMessage.RequestDeliveryReport = true;
            try
            {
                smsMessage.Send();
            }
            catch
            {
                // If sending fails, the method returns without polling and without hiding
                // anything.
                MessageBox.Show("Nie udało się wysłać SMSa.");
                Application.Exit();
                return;
            }

            Program.data_wysłania = smsMessage.LastModified;

            Panel.UstawStatus("Wysłano SMS");
            // Each pass reopens the receive folder, sorts it newest first and scans every message.
            // The loop ends only when wykonano is set.
            while (true)
            {
                IMAPIFolder Folder = Program.store.ReceiveFolder.OpenFolder();
                Folder.SortMessagesByDeliveryTime(TableSortOrder.Descending);
                if (Program.odebrano_raport)
                    Panel.UstawStatus("Oczekiwanie na SMS zwrotny");
                foreach (IMAPIMessage message in Folder.GetNextMessages(Folder.NumSubItems))
                {
                    message.PopulateProperties(EMessageProperties.PropTableRow);
                    // The first message whose subject contains the number is taken as the delivery
                    // report. Its id and time are stored, odebrano_raport is set, and the report
                    // is deleted.
                    if (message.Subject.Contains("601362265") & !Program.odebrano_raport)
                    {
                        Program.raport = message.MessageID;
                        Program.data_raportu = message.LocalDeliveryTime;
                        Program.odebrano_raport = true;
                        Panel.UstawStatus("Wiadomość dostarczona");

                        Folder.DeleteMessage(Program.raport);
                        Folder = Program.store.ReceiveFolder.OpenFolder();
                        Folder.SortMessagesByDeliveryTime(TableSortOrder.Descending);
                    }
                    else if (message.Sender.FullAddress.Contains("601362265") & Program.odebrano_raport)
                    {
                        // Because messages are sorted newest first, the first matching reply sets
                        // the reference delivery time; 0 means no time is stored yet.
                        if (Program.data_pierwszego_smsa == 0)
                            Program.data_pierwszego_smsa = message.SystemDeliveryTime;
                        // Start with both flags unset. A reply already in the folder on the first
                        // scan sets pierwszy_obieg, so it counts as old and only a reply with a
                        // later delivery time is handled. If the first scan finds no reply,
                        // pierwszy_sms is set afterwards, and the next reply, matching the stored
                        // time, is handled.
                        if (Program.data_pierwszego_smsa == message.SystemDeliveryTime & Program.pierwszy_sms)
                        {
                            DodajStrony(message);
                            Program.wykonano = true;
                            break;
                        }
                        else if (Program.data_pierwszego_smsa == message.SystemDeliveryTime & !Program.pierwszy_sms)
                        {
                            Program.pierwszy_sms = false;
                            Program.pierwszy_obieg = true;
                        }
                        else if (Program.data_pierwszego_smsa < message.SystemDeliveryTime & !Program.pierwszy_sms)
                        {
                            DodajStrony(message);
                            Program.wykonano = true;
                            break;
                        }
                    }
                }
                // Switches to accepting the first reply when a scan after the report found no
                // earlier reply.
                if (!Program.pierwszy_sms & !Program.pierwszy_obieg & Program.odebrano_raport)
                    Program.pierwszy_sms = true;
                // Deletes the handled reply. If that fails, it tries up to three more times one
                // second apart and shows a message after the last failure.
                if (Program.właściwa_do_usunięcia != null)
                {
                    try
                    {
                        Folder.DeleteMessage(Program.właściwa_do_usunięcia);
                    }
                    catch
                    {
                        for (int x = 0; x < 3; x++)
                        {

                            try
                            {
                                Folder.DeleteMessage(Program.właściwa_do_usunięcia);
                                break;
                            }
                            catch
                            {
                                if (x == 2)
                                    MessageBox.Show("Nie udało się usunąć SMSa w trybie bezpiecznym.");
                            }
                            Thread.Sleep(1000);
                        }
                    }
                }

                // DodajStrony has run in this pass, so the panel is refreshed and polling stops.
                if (Program.wykonano)
                {
                    Panel.OdświeżPanel("mSaldo");
                    Panel.UstawStatus("Ostatnia aktualizacja: " + DateTime.Now);
                    break;
                }

                Folder = null;

                // Reopens the MAPI session and finds the store whose name is "SMS" in any letter
                // case, so that the next pass reads fresh folder contents.
                Program.m = null;
                Program.m = new MAPI();
                Program.stores = Program.m.MessageStores;
                Program.store = null;
                foreach (IMAPIMsgStore temp_store in Program.stores)
                {
                    if (temp_store.DisplayName.ToUpper() == "SMS")
                        Program.store = temp_store;
                }
                if (Program.store != null)
                {
                    Program.smsRootFolder = Program.store.RootFolder.OpenFolder();
                }
                Thread.Sleep(2000);

            }
            // Runs on this thread, so Działaj returns only after any countdown ends.
            UkrywanieSalda();
            return;

        }
    }

    #endregion

    #region Klasa Szybki

    /// <summary>
    /// Klasa odpowiedzialna za działanie aplikacji w trybie szybkim.
    /// </summary>
    public class Szybki : Tryb
    {
        /// <summary>
        /// Metoda klasy odpowiedzialna za działanie trybu.
        /// </summary>
        public override void Działaj()
        {
            // Same request as Bezpieczny, but without a delivery report, so replies are accepted
            // without waiting for one.
            SmsMessage smsMessage = new SmsMessage("601362265", "1#" + DaneIUstawienia.ID + "#" + DaneIUstawienia.pass);
            try
            {
                smsMessage.Send();
            }
            catch
            {
                MessageBox.Show("Nie udało się wysłać SMSa.");
                Application.Exit();
                return;
            }

            Program.data_wysłania = smsMessage.LastModified;

            Panel.UstawStatus("Wysłano SMS");

            while (true)
            {
                IMAPIFolder Folder = Program.store.ReceiveFolder.OpenFolder();
                Folder.SortMessagesByDeliveryTime(TableSortOrder.Descending);
                Panel.UstawStatus("Oczekiwanie na SMS zwrotny");
                foreach (IMAPIMessage message in Folder.GetNextMessages(Folder.NumSubItems))
                {
                    message.PopulateProperties(EMessageProperties.PropTableRow);

                    // Matches replies by sender alone; the reply-selection rules are the same as
                    // in Bezpieczny.
                    if (message.Sender.FullAddress.Contains("601362265"))
                    {
                        if (Program.data_pierwszego_smsa == 0)
                            Program.data_pierwszego_smsa = message.SystemDeliveryTime;
                        if (Program.data_pierwszego_smsa == message.SystemDeliveryTime & Program.pierwszy_sms)
                        {
                            DodajStrony(message);
                            Program.wykonano = true;
                            break;
                        }
                        else if (Program.data_pierwszego_smsa == message.SystemDeliveryTime & !Program.pierwszy_sms)
                        {
                            Program.pierwszy_sms = false;
                            Program.pierwszy_obieg = true;
                        }
                        else if (Program.data_pierwszego_smsa < message.SystemDeliveryTime & !Program.pierwszy_sms)
                        {
                            DodajStrony(message);
                            Program.wykonano = true;
                            break;
                        }
                    }
                }
                // Same first-reply switch as Bezpieczny, but it does not wait for a delivery
                // report.
                if (!Program.pierwszy_sms & !Program.pierwszy_obieg)
                    Program.pierwszy_sms = true;
                if (Program.właściwa_do_usunięcia != null)
                {
                    try
                    {
                        Folder.DeleteMessage(Program.właściwa_do_usunięcia);
                    }
                    catch
                    {
                        for (int x = 0; x < 3; x++)
                        {
                            try
                            {
                                Folder.DeleteMessage(Program.właściwa_do_usunięcia);
                                break;
                            }
                            catch
                            {
                                if (x == 2)
                                    MessageBox.Show("Nie udało się usunąć SMSa w trybie szybkim.");
                            }
                            Thread.Sleep(1000);
                        }
                    }
                }

                if (Program.wykonano)
                {
                    Panel.OdświeżPanel("mSaldo");
                    Panel.UstawStatus("Ostatnia aktualizacja: " + DateTime.Now);
                    break;
                }

                Folder = null;

                Program.m = null;
                Program.m = new MAPI();
                Program.stores = Program.m.MessageStores;
                Program.store = null;
                foreach (IMAPIMsgStore temp_store in Program.stores)
                {
                    if (temp_store.DisplayName.ToUpper() == "SMS")
                        Program.store = temp_store;
                }
                if (Program.store != null)
                {
                    Program.smsRootFolder = Program.store.RootFolder.OpenFolder();
                }
                // Waits one second between passes instead of two.
                Thread.Sleep(1000);

            }
            UkrywanieSalda();
            return;
        }

    }

    #endregion
}
