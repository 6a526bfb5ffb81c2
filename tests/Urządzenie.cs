using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace tests
{
    /// <summary>
    /// The stand-in phone for a test, as stubs/device.sh reset lays it out: the registry (Mono's,
    /// in the temporary folder that tests/run.sh gives) and a fresh current folder.
    /// </summary>
    static class Urządzenie
    {
        public const string Panele = "Home;People;Messages;Mail";

        public static string Resetuj(bool profesjonalny = false)
        {
            foreach (string k in new[] { "Software", "Security", "nls" })
                if (Registry.LocalMachine.OpenSubKey(k) != null) Registry.LocalMachine.DeleteSubKeyTree(k);
            foreach (string k in new[] { "Software", "ControlPanel" })
                if (Registry.CurrentUser.OpenSubKey(k) != null) Registry.CurrentUser.DeleteSubKeyTree(k);

            string folder = Path.Combine(Path.GetTempPath(), "telefon-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(folder, "Windows"));
            Directory.CreateDirectory(Path.Combine(folder, "SMS", "Inbox"));
            Directory.CreateDirectory(Path.Combine(folder, "SMS", "Sent"));
            Environment.CurrentDirectory = folder;

            RegistryKey chome = Registry.LocalMachine.CreateSubKey(@"Software\Microsoft\CHome");
            chome.SetValue("Plugins", Panele);
            if (profesjonalny) chome.SetValue("DefaultXML", @"\Windows\default.xml");
            Registry.LocalMachine.CreateSubKey(@"Security\CHome\DefaultSettings").SetValue("Plugins", Panele);
            Registry.LocalMachine.CreateSubKey("nls").SetValue("DefaultLCID", 1045);
            string schemat = Path.Combine(folder, "Windows", "home.xml");
            File.WriteAllText(schemat, "<home><plugin clsid=\"{E9267CAB-02EE-4f37-8216-6BF6A8FF5A71}\"><Plugins Order=\"" + Panele + "\"/></plugin></home>");
            Registry.CurrentUser.CreateSubKey(@"ControlPanel\Home").SetValue("Scheme", schemat);
            RegistryKey ustawienia = Registry.CurrentUser.CreateSubKey(@"Software\mSaldo");
            ustawienia.SetValue("ID", "");
            ustawienia.SetValue("pass", "");
            foreach (var w in new[] { ("tryb", 1), ("suma", 1), ("save", 0), ("ukrywajSaldo", 0), ("czas", 60) })
                ustawienia.SetValue(w.Item1, w.Item2, RegistryValueKind.DWord);
            return folder;
        }

        /// <summary>
        /// Runs zadanie on a thread of its own, as a program's process would, with its forms handed
        /// to akcja; returns the texts of its message boxes. A closed form can leave a quit in its
        /// thread's queue that would end a later message loop at once.
        /// </summary>
        public static List<string> NaWątku(Action zadanie, Action<Form> akcja = null)
        {
            var komunikaty = new List<string>();
            Exception błąd = null;
            var wątek = new System.Threading.Thread(() =>
            {
                using (var okna = new Okna(akcja))
                {
                    try { zadanie(); } catch (Exception e) { błąd = e; }
                    komunikaty = okna.Komunikaty;
                }
            }) { IsBackground = true };
            wątek.Start();
            // Mono keeps an action's exception to itself, so a form that it left open would wait forever.
            Assert.True(wątek.Join(30000), "program nie skończył");
            if (błąd != null) throw new Exception("na wątku: " + błąd.Message, błąd);
            return komunikaty;
        }

        /// <summary>Adds the panel as the configurator does after its origin check, closing its form.</summary>
        public static List<string> DodajPanel(string kolejność, int indeks) =>
            NaWątku(() => Application.Run(new config.Update(config.Program.Język(), kolejność, indeks)),
                f => { if (f.Menu.MenuItems[0].Enabled) f.Menu.MenuItems[0].PerformClick(); });

        public static object HKLM(string klucz, string wartość) =>
            Registry.LocalMachine.OpenSubKey(klucz)?.GetValue(wartość);

        public static object HKCU(string klucz, string wartość) =>
            Registry.CurrentUser.OpenSubKey(klucz)?.GetValue(wartość);
    }

    /// <summary>
    /// Watches this thread's forms while a test runs. Every message box is read into Komunikaty and
    /// closed: Mono's MessageBox is a form in Application.OpenForms, and this timer ticks inside its
    /// modal loop too. On a tick with no message box, the topmost other form is handed to the
    /// test's action, which runs from the message loop, so that a message box that it opens can be
    /// closed in turn.
    /// </summary>
    sealed class Okna : IDisposable
    {
        public readonly List<string> Komunikaty = new List<string>();
        readonly Timer zegar = new Timer { Interval = 50 };

        public Okna(Action<Form> akcja = null)
        {
            zegar.Tick += (s, e) =>
            {
                bool zamknięto = false;
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                {
                    FieldInfo tekst = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    if (tekst == null) continue;
                    Komunikaty.Add((string)tekst.GetValue(f));
                    f.Close();
                    zamknięto = true;
                }
                Form góra = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible);
                if (!zamknięto && akcja != null && góra != null)
                    góra.BeginInvoke(akcja, góra);
            };
            zegar.Start();
        }

        /// <summary>An action that takes the next step on each call, and nothing once they are done.</summary>
        public static Action<Form> Kroki(params Action<Form>[] kroki)
        {
            var kolejka = new Queue<Action<Form>>(kroki);
            return f => { if (kolejka.Count > 0) kolejka.Dequeue()(f); };
        }

        public static T Pole<T>(Form f, string nazwa) where T : Control => (T)f.Controls.Find(nazwa, true).Single();

        public void Dispose() => zegar.Dispose();
    }
}
