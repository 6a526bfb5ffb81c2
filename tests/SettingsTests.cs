/*
 * Tests for the settings program, run against the registry and a fresh folder that
 * Urządzenie.Resetuj lays out for each test. Each test starts a form, or the program's Main, on a
 * thread of its own through Urządzenie.NaWątku. On each timer tick, Okna hands the topmost visible
 * form to the test's next step and collects the texts of message boxes. The helpers here build
 * those steps: filling the login fields and the time field, and clicking menu items by index.
 * Assertions then check the registry values written, the message texts, and the names of the forms
 * in the order they were seen.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using settings;
using Xunit;

namespace tests
{
    public class SettingsTests
    {
        const string Klucz = @"Software\mSaldo";
        /// <summary>
        /// xUnit builds a new instance for each test, so every test starts from Resetuj's defaults:
        /// ID and pass empty, tryb 1, suma 1, save 0, ukrywajSaldo 0 and czas 60, all as DWords.
        /// </summary>
        readonly string telefon = Urządzenie.Resetuj();

        /// <summary>
        /// This needs the key that Resetuj created. SetValue without a kind stores an int as a
        /// DWord and a string as a string, which matches how the program's values are read back.
        /// </summary>
        static void Ustaw(string nazwa, object wartość) =>
            Registry.CurrentUser.OpenSubKey(Klucz, true).SetValue(nazwa, wartość);

        /// <summary>
        /// ID and pass are stored as Base64 of their UTF-8 bytes, so expected values are built the
        /// same way.
        /// </summary>
        static string Base64(string tekst) => Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(tekst));

        /// <summary>
        /// Main is non-public, so it is found by reflection and invoked with no arguments. This
        /// lets the program choose its first form itself, and akcja receives whatever form it
        /// shows.
        /// </summary>
        static List<string> Uruchom(Action<Form> akcja) =>
            Urządzenie.NaWątku(() => typeof(settings.Program).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null), akcja);

        /// <summary>
        /// Pole searches the whole control tree by name and throws unless exactly one control
        /// matches.
        /// </summary>
        static Action<Form> Wpisz(string id, string hasło, bool zapamiętaj) => f =>
        {
            Okna.Pole<TextBox>(f, "IDklienta").Text = id;
            Okna.Pole<TextBox>(f, "Hasło").Text = hasło;
            Okna.Pole<CheckBox>(f, "checkZapamiętajDane").Checked = zapamiętaj;
        };

        static Action<Form> Czas(string czas) => f => Okna.Pole<TextBox>(f, "textCzas").Text = czas;

        /// <summary>
        /// The path walks the form's main menu by index. For example, Kliknij(0) clicks the first
        /// top item, and Kliknij(1, 2) clicks the third item under the second. An empty path leaves
        /// the main menu itself, which the cast rejects.
        /// </summary>
        static Action<Form> Kliknij(params int[] menu) => f =>
        {
            Menu m = f.Menu;
            foreach (int i in menu) m = m.MenuItems[i];
            ((MenuItem)m).PerformClick();
        };

        /// <summary>
        /// The password form opens only once pass holds a value. Both the empty pass from Resetuj
        /// and a deleted pass lead to Ustawienia.
        /// </summary>
        [Fact]
        public void StartOtwieraHasłoTylkoGdyJestZapisane()
        {
            var otwarte = new List<string>();
            Action<Form> zanotujIZamknij = f => { otwarte.Add(f.Name); f.Close(); };
            Uruchom(zanotujIZamknij);
            Registry.CurrentUser.OpenSubKey(Klucz, true).DeleteValue("pass");
            Uruchom(zanotujIZamknij);
            Ustaw("pass", Base64("123456"));
            Uruchom(zanotujIZamknij);
            Assert.Equal(new[] { "Ustawienia", "Ustawienia", "Hasło" }, otwarte);
        }

        [Fact]
        public void UstawieniaPokazująZapisaneDane()
        {
            Ustaw("ID", Base64("12345678"));
            Ustaw("pass", Base64("123456"));
            // Each value is the opposite of Resetuj's default, so the form can only show them by
            // reading the registry.
            foreach (var w in new[] { ("tryb", 0), ("suma", 0), ("save", 1), ("ukrywajSaldo", 1), ("czas", 30) })
                Ustaw(w.Item1, w.Item2);
            var widać = new List<object>();
            // Two steps on successive ticks. The first reads the fields, toggles the checkbox and
            // moves focus. The second reads the help label, which by then should show the password
            // hint.
            Urządzenie.NaWątku(() => Application.Run(new Ustawienia()), Okna.Kroki(
                f =>
                {
                    widać.Add(Okna.Pole<TextBox>(f, "IDklienta").Text);
                    widać.Add(Okna.Pole<TextBox>(f, "Hasło").Text);
                    widać.Add(Okna.Pole<ComboBox>(f, "comboTryb").SelectedIndex);
                    widać.Add(Okna.Pole<CheckBox>(f, "checkSumaSald").Checked);
                    widać.Add(Okna.Pole<CheckBox>(f, "checkZapamiętajDane").Checked);
                    widać.Add(Okna.Pole<TextBox>(f, "textCzas").Text);
                    widać.Add(Okna.Pole<TextBox>(f, "textCzas").Visible);
                    // A tap, as the user toggles it: Mono raises CheckStateChanged on a click only.
                    typeof(CheckBox).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance)
                        .Invoke(Okna.Pole<CheckBox>(f, "checkUkrywajSaldo"), new object[] { EventArgs.Empty });
                    // Hiding the balance was on, so textCzas starts visible, and the tap turns it
                    // off and hides textCzas.
                    widać.Add(Okna.Pole<TextBox>(f, "textCzas").Visible);
                    // Focus is given to the password field so that the help label updates before
                    // the next tick.
                    Okna.Pole<TextBox>(f, "Hasło").Focus();
                },
                f => { widać.Add(Okna.Pole<Label>(f, "pomoc").Text); f.Close(); }));
            Assert.Equal(new object[] { "12345678", "123456", 0, false, true, "30", true, false, Pomoc.Hasło }, widać);
        }

        [Fact]
        public void ZapiszIUruchomSprawdzaDługościIUruchamiaMSaldo()
        {
            // The balance program's place on the phone; here a script that notes how it was started.
            Directory.CreateDirectory(Path.Combine(telefon, "Program Files", "mSaldo"));
            string msaldo = Path.Combine(telefon, "Program Files", "mSaldo", "mSaldo.exe");
            // The script writes its arguments into a file in the phone folder.
            File.WriteAllText(msaldo, "#!/bin/sh\necho \"$@\" > \"" + telefon + "/uruchomiono\"\n");
            System.Diagnostics.Process.Start("chmod", "+x '" + msaldo + "'").WaitForExit();

            // Only the third attempt has an 8-character ID and a 6-character password. The first
            // two each add one message, and the form stays open.
            var komunikaty = Urządzenie.NaWątku(() => Application.Run(new Ustawienia()), Okna.Kroki(
                Wpisz("1234567", "123456", true), Kliknij(0),
                Wpisz("12345678", "12345", true), Kliknij(0),
                Wpisz("12345678", "123456", true), f => Okna.Pole<ComboBox>(f, "comboTryb").SelectedIndex = 0, Kliknij(0)));
            Assert.Equal(new[] { "ID użytkownika musi mieć długość 8 znaków!", "Hasło dla kanału SMS musi mieć długość 6 znaków!" }, komunikaty);
            // mSaldo runs as a separate process, so this polls up to 100 times at 50 ms, about
            // five seconds.
            for (int i = 0; i < 100 && !File.Exists(Path.Combine(telefon, "uruchomiono")); i++) Thread.Sleep(50);
            // echo "$@" joins the arguments with spaces, so this checks that the ID and then the
            // password were passed.
            Assert.Equal("12345678 123456\n", File.ReadAllText(Path.Combine(telefon, "uruchomiono")));
            Assert.Equal(Base64("12345678"), Urządzenie.HKCU(Klucz, "ID"));
            Assert.Equal(Base64("123456"), Urządzenie.HKCU(Klucz, "pass"));
            Assert.Equal(0, Urządzenie.HKCU(Klucz, "tryb"));
            Assert.Equal(1, Urządzenie.HKCU(Klucz, "save"));

            // The first run, with nothing saved yet, and a time that is no number: saved whole, the time as 60.
            Registry.CurrentUser.DeleteSubKeyTree(Klucz);
            // The + combines the two actions into one step, run in order on a single tick.
            Urządzenie.NaWątku(() => Application.Run(new Ustawienia()), Okna.Kroki(Wpisz("12345678", "123456", true) + Czas("abc"), Kliknij(0)));
            Assert.Equal(Base64("12345678"), Urządzenie.HKCU(Klucz, "ID"));
            Assert.Equal(60, Urządzenie.HKCU(Klucz, "czas"));
        }

        [Fact]
        public void ZapiszIZamknijOrazZamknij()
        {
            // Zapamiętaj is unticked, and the registry still holds Resetuj's empty ID and tryb 1.
            Urządzenie.NaWątku(() => Application.Run(new Ustawienia()), Okna.Kroki(Wpisz("87654321", "654321", false), Kliknij(1, 2)));
            Assert.Equal("", Urządzenie.HKCU(Klucz, "ID"));
            Assert.Equal(1, Urządzenie.HKCU(Klucz, "tryb"));

            // With Zapamiętaj unticked, ID and pass are stored empty, while ukrywajSaldo is still
            // saved as 1.
            Urządzenie.NaWątku(() => Application.Run(new Ustawienia()), Okna.Kroki(
                Wpisz("87654321", "654321", false), f => Okna.Pole<CheckBox>(f, "checkUkrywajSaldo").Checked = true, Kliknij(1, 1)));
            Assert.Equal("", Urządzenie.HKCU(Klucz, "ID"));
            Assert.Equal("", Urządzenie.HKCU(Klucz, "pass"));
            Assert.Equal(1, Urządzenie.HKCU(Klucz, "ukrywajSaldo"));

            Urządzenie.NaWątku(() => Application.Run(new Ustawienia()), Okna.Kroki(Wpisz("87654321", "654321", true), Kliknij(1, 1)));
            Assert.Equal(Base64("87654321"), Urządzenie.HKCU(Klucz, "ID"));

            // After the tree is deleted, an empty time is saved as 60, like "abc" above.
            Registry.CurrentUser.DeleteSubKeyTree(Klucz);
            Urządzenie.NaWątku(() => Application.Run(new Ustawienia()), Okna.Kroki(Wpisz("87654321", "654321", true) + Czas(""), Kliknij(1, 1)));
            Assert.Equal(Base64("87654321"), Urządzenie.HKCU(Klucz, "ID"));
            Assert.Equal(60, Urządzenie.HKCU(Klucz, "czas"));
        }

        [Fact]
        public void RejestrPiszeICzytaWPodanymKluczu()
        {
            // Both the write and the read address the named subkey, not the root of the hive. The
            // HKCR check uses a throwaway key that is removed afterwards.
            settings.Obsługa.Rejestr.ZapiszDoRejestru(settings.Obsługa.Rejestr.Klucz.HKCU, Klucz, "pass", "MTIzNDU2");
            Assert.Equal("MTIzNDU2", Urządzenie.HKCU(Klucz, "pass"));
            Assert.Null(Registry.CurrentUser.GetValue("pass"));
            Registry.ClassesRoot.CreateSubKey("mSaldo.test").SetValue("x", "w kluczu");
            Assert.Equal("w kluczu", settings.Obsługa.Rejestr.OdczytajZRejestru(settings.Obsługa.Rejestr.Klucz.HKCR, "mSaldo.test", "x"));
            Registry.ClassesRoot.DeleteSubKeyTree("mSaldo.test");
        }

        [Fact]
        public void OProgramieDarowiznaIPodziękowania()
        {
            var otwarte = new List<string>();
            Action<Form> zanotuj = f => otwarte.Add(f.Name);
            // Each zanotuj records the form that the previous step's click brought to the top. The
            // Darowizna step also records the first line of its label, and its click raises the
            // thank-you message.
            var komunikaty = Urządzenie.NaWątku(() => Application.Run(new Ustawienia()), Okna.Kroki(
                Kliknij(1, 0),
                zanotuj + Kliknij(1, 0),
                zanotuj + (f => otwarte.Add(Okna.Pole<Label>(f, "label1").Text.Split('\n')[0].Trim())) + Kliknij(0),
                zanotuj + Kliknij(1, 1),
                zanotuj + Kliknij(0),
                zanotuj + Kliknij(0),
                zanotuj + Kliknij(1, 2)));
            Assert.Equal(new[] { "About", "Darowizna", "mSaldo jest darmowe i rozwijane po godzinach.", "About", "Podziękowania", "About", "Ustawienia" }, otwarte);
            Assert.Equal(new[] { "Jeżeli przekazałeś darowiznę dla mnie - bardzo Ci dziękuję!" }, komunikaty);
        }

        [Fact]
        public void HasłoWpuszczaTylkoZWłaściwym()
        {
            Ustaw("pass", Base64("123456"));
            var otwarte = new List<string>();
            // A local function that returns a step: it notes the form's name and types the given
            // password.
            Action<Form> hasło(string h) => f => { otwarte.Add(f.Name); Okna.Pole<TextBox>(f, "textHasło").Text = h; };
            // The wrong password gives a message and leaves Hasło on top. The right one leads to
            // Ustawienia, which the last step closes.
            var komunikaty = Urządzenie.NaWątku(() => Application.Run(new Hasło()), Okna.Kroki(
                hasło("654321") + Kliknij(0),
                hasło("123456") + Kliknij(0),
                f => { otwarte.Add(f.Name); f.Close(); }));
            Assert.Equal(new[] { "Błędne hasło!" }, komunikaty);
            Assert.Equal(new[] { "Hasło", "Hasło", "Ustawienia" }, otwarte);
        }
    }
}
