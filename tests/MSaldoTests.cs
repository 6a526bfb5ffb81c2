/*
 * Runs mSaldo's entry point and its Tryb methods against a simulated phone. The phone's SMS store
 * is the Inbox and Sent folders under the folder Urządzenie.Resetuj returns, and the panel pages
 * live in the registry. Each test gets a new instance, so the constructor resets the phone, adds
 * the panel and puts mSaldo's static state back to its defaults. Uruchom starts Main on a
 * background thread, Czekaj polls Page1's Status into statusy, BankOdpowiada answers once the
 * program waits, and SprawdźStrony checks the pages that the two-account reply Odpowiedź must
 * produce.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using MAPIdotnet;
using Microsoft.Win32;
using mSaldo;
using Xunit;
using mSaldo.Obsługa;
using Panel = mSaldo.Obsługa.Panel;

namespace tests
{
    public class MSaldoTests
    {
        /// <summary>
        /// This is the address the query SMS must be sent to and the sender of every simulated
        /// reply.
        /// </summary>
        const string Bank = "601362265";
        /// <summary>
        /// This is a one-part reply with two accounts. The total shown sums the book balances:
        /// 1200,25 + 350,75 = 1551.
        /// </summary>
        const string Odpowiedź = "Wiadomosc 1 z 1. eKONTO nr 1234 Dost: 1000,50 PLN Saldo ks.: 1200,25 PLN eMAX plus nr 5678 Dost: 300,00 PLN Saldo ks.: 350,75 PLN";
        /// <summary>
        /// The trailing backslash lets a page name be appended directly; TrimEnd gives the parent
        /// key that holds "Pages".
        /// </summary>
        const string Strony = @"Software\Microsoft\CHome\mSaldo\";

        string telefon;
        /// <summary>
        /// Holds each change of Page1's Status in order; a repeated value is recorded once.
        /// </summary>
        readonly List<string> statusy = new List<string>();
        /// <summary>
        /// Holds the messages Okna collected during each Main run, appended after Main returns.
        /// </summary>
        readonly List<string> komunikaty = new List<string>();

        /// <summary>
        /// A phone with the panel added, and mSaldo's static state as a new process has it.
        /// </summary>
        public MSaldoTests()
        {
            telefon = Urządzenie.Resetuj();
            Urządzenie.DodajPanel("Home;People;mSaldo;Messages;Mail", 2);
            // Every public static field of Program goes back to zero or null, as in a new process.
            // The private saldo in Tryb is not covered by this loop and is cleared separately.
            foreach (FieldInfo pole in typeof(Program).GetFields(BindingFlags.Public | BindingFlags.Static))
                pole.SetValue(null, pole.FieldType.IsValueType ? Activator.CreateInstance(pole.FieldType) : null);
            typeof(Tryb).GetField("saldo", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0.0);
            // The credentials are cleared before the settings are read again from the freshly
            // reset registry.
            DaneIUstawienia.ID = DaneIUstawienia.pass = null;
            DaneIUstawienia.WczytajUstawienia();
        }

        /// <summary>
        /// OpenSubKey gives null when HKCU\Software\mSaldo is missing, so the key must still exist
        /// when this is called.
        /// </summary>
        static void Ustaw(string nazwa, object wartość) =>
            Registry.CurrentUser.OpenSubKey(@"Software\mSaldo", true).SetValue(nazwa, wartość);

        string Folder(string nazwa) => Path.Combine(telefon, "SMS", nazwa);

        /// <summary>
        /// Uses the store's file format: the sender on the first line, the text after it, and a
        /// unique GUID file name.
        /// </summary>
        void Dostarcz(string nadawca, string tekst) =>
            File.WriteAllText(Path.Combine(Folder("Inbox"), Guid.NewGuid().ToString("N") + ".sms"), nadawca + "\n" + tekst);

        /// <summary>Runs mSaldo.exe's Main on its own thread; its forms are handed to akcja.</summary>
        Thread Uruchom(Action<Form> akcja, params string[] arg)
        {
            // Main runs on a background thread so the test can poll it and answer it, and so a run
            // that hangs cannot keep the test process alive.
            var wątek = new Thread(() =>
            {
                using (var okna = new Okna(akcja))
                {
                    // Main is private and static, so it is called through reflection. arg is
                    // passed as the single element of the object array because Main takes one
                    // string[].
                    typeof(Program).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { arg });
                    komunikaty.AddRange(okna.Komunikaty);
                }
            }) { IsBackground = true };
            wątek.Start();
            return wątek;
        }

        /// <summary>Waits, noting every Status of Page1, until warunek holds or the program ends.</summary>
        void Czekaj(Func<bool> warunek, Thread wątek)
        {
            // Polls at most 600 times, 20 ms apart, which is about 12 seconds. It stops early once
            // warunek holds or the thread has ended.
            for (int i = 0; i < 600 && !warunek() && wątek.IsAlive; i++)
            {
                string status = Urządzenie.HKLM(Strony + "Page1", "Status") as string;
                if (status != null && statusy.LastOrDefault() != status) statusy.Add(status);
                Thread.Sleep(20);
            }
        }

        /// <summary>Once the query is sent and the program waits, the bank answers; then the program ends.</summary>
        void BankOdpowiada(Thread wątek)
        {
            Czekaj(() => statusy.Contains("Oczekiwanie na SMS zwrotny"), wątek);
            // Exactly one SMS may have been sent. Its body is "1#" followed by the client number,
            // "#", and the password, here taken from the two run arguments.
            Assert.Equal(Bank + "\n1#12345678#123456", File.ReadAllText(Directory.GetFiles(Folder("Sent")).Single()));
            // The reply is delivered only after the waiting status appears, so it is never older
            // than the query.
            Dostarcz(Bank, Odpowiedź);
            // The program is expected to end on its own within 30 seconds of reading the reply.
            Assert.True(wątek.Join(30000), "mSaldo nie skończyło");
        }

        void SprawdźStrony()
        {
            // Each account gets its own page, and the picture depends on the account type.
            Assert.Equal("Page1;Page2", Urządzenie.HKLM(Strony.TrimEnd('\\'), "Pages"));
            Assert.Equal("Dost: 1000,50 PLN", Urządzenie.HKLM(Strony + "Page1", "TEXT1"));
            Assert.Equal("Saldo ks.: 1200,25 PLN", Urządzenie.HKLM(Strony + "Page1", "TEXT2"));
            Assert.Equal(@"Program Files\mSaldo\ekonto.png", Urządzenie.HKLM(Strony + "Page1", "PICTURES"));
            Assert.Equal("Saldo ks.: 350,75 PLN", Urządzenie.HKLM(Strony + "Page2", "TEXT2"));
            Assert.Equal(@"Program Files\mSaldo\emaxplus.png", Urządzenie.HKLM(Strony + "Page2", "PICTURES"));
            Assert.Equal("Łączne saldo: 1551 PLN", Urządzenie.HKLM(Strony + "CondensedPage", "Suma"));
            Assert.StartsWith("Ostatnia aktualizacja: ", (string)Urządzenie.HKLM(Strony + "Page2", "Status"));
            Assert.Equal(@"Program Files\mSaldo\wolny.png", Urządzenie.HKLM(Strony + "Page2", "Stan"));
            // The reply has been consumed, so it must no longer be in the inbox.
            Assert.Empty(Directory.GetFiles(Folder("Inbox")));
        }

        [Fact]
        public void TrybSzybkiZDanymiZArgumentów()
        {
            BankOdpowiada(Uruchom(null, "12345678", "123456"));
            SprawdźStrony();
        }

        [Fact]
        public void TrybBezpiecznyBierzeNajpierwRaport()
        {
            // Mode 0 first waits for the delivery report. The report must be noticed and removed
            // from the inbox before the bank's reply arrives.
            Ustaw("tryb", 0);
            Thread wątek = Uruchom(null, "12345678", "123456");
            Czekaj(() => statusy.Contains("Oczekiwanie na SMS zwrotny"), wątek);
            Assert.Contains("Wiadomość dostarczona", statusy);
            Assert.Empty(Directory.GetFiles(Folder("Inbox")));
            BankOdpowiada(wątek);
            SprawdźStrony();
        }

        [Fact]
        public void ZapisaneDaneSąOdkodowane()
        {
            // The saved values are Base64 of UTF-8 text. With no arguments, Main must decode them
            // to the same credentials that the other tests pass as arguments.
            Ustaw("ID", Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes("12345678")));
            Ustaw("pass", Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes("123456")));
            BankOdpowiada(Uruchom(null));
            SprawdźStrony();
        }

        static Action<Form> Wpisz(string id, string hasło) => f =>
        {
            // The boxes are ordered by TabIndex, so the client number goes first and the password
            // second. The first menu item is OK.
            TextBox[] pola = f.Controls.OfType<TextBox>().OrderBy(t => t.TabIndex).ToArray();
            pola[0].Text = id;
            pola[1].Text = hasło;
            f.Menu.MenuItems[0].PerformClick();
        };

        [Fact]
        public void BezZapisanychDanychPytaFormularz()
        {
            BankOdpowiada(Uruchom(Wpisz("12345678", "123456")));
            SprawdźStrony();

            File.Delete(Directory.GetFiles(Folder("Sent")).Single());
            DaneIUstawienia.ID = DaneIUstawienia.pass = null;
            // An empty password must end the run within 30 seconds without sending anything.
            Assert.True(Uruchom(Wpisz("12345678", "")).Join(30000));
            Assert.Empty(Directory.GetFiles(Folder("Sent")));

            // The first run, before anything is saved: the form is asked all the same.
            Registry.CurrentUser.DeleteSubKeyTree(@"Software\mSaldo");
            DaneIUstawienia.ID = DaneIUstawienia.pass = null;
            bool zapytano = false;
            // The flag proves that the form was shown, since Wpisz alone would not fail if it
            // never ran.
            Assert.True(Uruchom(f => { zapytano = true; Wpisz("12345678", "")(f); }).Join(30000));
            Assert.True(zapytano);
        }

        [Fact]
        public void NieWysłanySmsKończyProgramWObuTrybach()
        {
            // Without the Sent folder, writing the outgoing message throws, so the send fails.
            // Both modes must then report the failure once and end within 10 seconds, leaving Stan
            // at wolny.png.
            Directory.Delete(Folder("Sent"));
            foreach (int tryb in new[] { 0, 1 })
            {
                Ustaw("tryb", tryb);
                Assert.True(Uruchom(null, "12345678", "123456").Join(10000), "tryb " + tryb + " czeka dalej");
            }
            Assert.Equal(new[] { "Nie udało się wysłać SMSa.", "Nie udało się wysłać SMSa." }, komunikaty);
            Assert.Equal(@"Program Files\mSaldo\wolny.png", Urządzenie.HKLM(Strony + "Page1", "Stan"));
        }

        [Fact]
        public void RejestrPiszeICzytaWPodanymKluczu()
        {
            // The value must land under the given subkey and not at the root of HKCU.
            Rejestr.ZapiszDoRejestru(Rejestr.Klucz.HKCU, @"Software\mSaldo", "ID", "MTIzNDU2Nzg=");
            Assert.Equal("MTIzNDU2Nzg=", Urządzenie.HKCU(@"Software\mSaldo", "ID"));
            Assert.Null(Registry.CurrentUser.GetValue("ID"));
            // HKCR is read back through a key created only for this test, and the key is removed
            // afterwards.
            Registry.ClassesRoot.CreateSubKey("mSaldo.test").SetValue("x", "w kluczu");
            Assert.Equal("w kluczu", Rejestr.OdczytajZRejestru(Rejestr.Klucz.HKCR, "mSaldo.test", "x"));
            Registry.ClassesRoot.DeleteSubKeyTree("mSaldo.test");
        }

        /// <summary>Hands the reply to Tryb.DodajStrony as the modes do, from the phone's inbox.</summary>
        List<string> Strony_z(string tekst)
        {
            // The inbox is emptied first, so the single message read back is the one just
            // delivered.
            foreach (string plik in Directory.GetFiles(Folder("Inbox"))) File.Delete(plik);
            Dostarcz(Bank, tekst);
            IMAPIMessage wiadomość = new MAPI().MessageStores[0].ReceiveFolder.OpenFolder().GetNextMessages(1)[0];
            wiadomość.PopulateProperties(EMessageProperties.PropTableRow);
            // Returns the messages that DodajStrony showed, as collected by Urządzenie.NaWątku.
            return Urządzenie.NaWątku(() => Tryb.DodajStrony(wiadomość));
        }

        [Fact]
        public void RodzajeOdpowiedzi()
        {
            // Four account types map to four pictures in order. Substring(21) strips the
            // 21-character prefix Program Files\mSaldo\. The sum of the book balances is 2,50 + 4
            // + 6 + 8 = 20,5.
            Strony_z("Wiadomosc 1 z 1. eKONTO nr 1 Dost: 1,00 PLN Saldo ks.: 2,50 PLN izzyKONTO nr 2 Dost: 3,00 PLN Saldo ks.: 4,00 PLN " +
                "eMAX nr 3 Dost: 5,00 PLN Saldo ks.: 6,00 PLN eMAX plus nr 4 Dost: 7,00 PLN Saldo ks.: 8,00 PLN");
            Assert.Equal("Page1;Page2;Page3;Page4", Urządzenie.HKLM(Strony.TrimEnd('\\'), "Pages"));
            Assert.Equal(new[] { "ekonto.png", "izzy.png", "emax.png", "emaxplus.png" },
                new[] { 1, 2, 3, 4 }.Select(i => ((string)Urządzenie.HKLM(Strony + "Page" + i, "PICTURES")).Substring(21)));
            Assert.Equal("Dost: 3,00 PLN", Urządzenie.HKLM(Strony + "Page2", "TEXT1"));
            Assert.Equal("Saldo ks.: 6,00 PLN", Urządzenie.HKLM(Strony + "Page3", "TEXT2"));
            Assert.Equal("Łączne saldo: 20,5 PLN", Urządzenie.HKLM(Strony + "CondensedPage", "Suma"));

            // A reply without accounts gives one page. In this example the first two words go to
            // TEXT1 and the rest to TEXT2, with the generic picture.
            Strony_z("Blad EFT xx yyyy");
            Assert.Equal("Page1", Urządzenie.HKLM(Strony.TrimEnd('\\'), "Pages"));
            Assert.Equal("Blad EFT", Urządzenie.HKLM(Strony + "Page1", "TEXT1"));
            Assert.Equal("xx yyyy", Urządzenie.HKLM(Strony + "Page1", "TEXT2"));
            Assert.Equal(@"Program Files\mSaldo\mbank.png", Urządzenie.HKLM(Strony + "Page1", "PICTURES"));

            // A reply marked as part 1 of 2 must produce exactly one message.
            Assert.Equal("Przepraszamy. Aktualnie wspierany jest tylko jeden SMS zwrotny.",
                Assert.Single(Strony_z("Wiadomosc 1 z 2. eKONTO nr 1234")));
        }

        [Fact]
        public void BezSumy()
        {
            // With Suma off, the total is written as an empty string instead of being left out.
            DaneIUstawienia.Suma = false;
            Strony_z(Odpowiedź);
            Assert.Equal("", Urządzenie.HKLM(Strony + "CondensedPage", "Suma"));
        }

        [Fact]
        public void UkrywanieSalda()
        {
            Strony_z(Odpowiedź);
            Panel.UstawStatus("Ostatnia aktualizacja: teraz");
            DaneIUstawienia.UkryjSaldo = true;
            // With Czas set to 2, the countdown shows 2 and then 1 second before the balance is
            // hidden.
            DaneIUstawienia.Czas = 2;
            var teksty = new List<string>();
            Thread wątek = new Thread(Tryb.UkrywanieSalda);
            wątek.Start();
            // The condition always returns false, so the watch lasts until the hiding thread ends
            // or the 12-second limit is reached.
            Czekaj(() =>
            {
                string t = Urządzenie.HKLM(Strony + "Page1", "TEXT1") as string;
                if (t != null && teksty.LastOrDefault() != t) teksty.Add(t);
                return false;
            }, wątek);
            Assert.Equal(new[] { "Ukrycie salda za: 2 sekund", "Ukrycie salda za: 1 sekund" }, statusy.Where(s => s.StartsWith("Ukrycie")));
            Assert.Equal("Page1", Urządzenie.HKLM(Strony.TrimEnd('\\'), "Pages"));
            Assert.Equal("Saldo ukryte", Urządzenie.HKLM(Strony + "Page1", "TEXT1"));
            // An intermediate text is shown while hiding, and it must have appeared at least once.
            Assert.Contains("Saldo ukryt$", teksty);
            Assert.Equal(@"Program Files\mSaldo\mbank.png", Urządzenie.HKLM(Strony + "Page1", "PICTURES"));
            Assert.Equal("", Urządzenie.HKLM(Strony + "CondensedPage", "Suma"));
            // The Status set before hiding must survive, because the countdown shows only
            // temporarily.
            Assert.Equal("Ostatnia aktualizacja: teraz", Urządzenie.HKLM(Strony + "Page1", "Status"));
        }

        [Fact]
        public void OdpowiedźSprzedWysłaniaNieJestBrana()
        {
            Dostarcz(Bank, "Wiadomosc 1 z 1. eKONTO nr 9 Dost: 1,00 PLN Saldo ks.: 1,00 PLN");
            // This message is backdated by five minutes, to before the query is sent. It must be
            // skipped: the page shows the new reply, and the old file stays in the inbox.
            File.SetLastWriteTimeUtc(Directory.GetFiles(Folder("Inbox")).Single(), DateTime.UtcNow.AddMinutes(-5));
            BankOdpowiada(Uruchom(null, "12345678", "123456"));
            Assert.Equal("Dost: 1000,50 PLN", Urządzenie.HKLM(Strony + "Page1", "TEXT1"));
            Assert.Single(Directory.GetFiles(Folder("Inbox")));
        }
    }
}
