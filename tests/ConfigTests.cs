/*
 * Tests the config program. They check that Main stops with a single message on a device that
 * fails its origin check, and that the list form places mSaldo after the panel the user activates.
 * They also check that adding the panel writes the same plugin order to both registry keys, on the
 * standard and on the professional home screen.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using config;
using Xunit;

namespace tests
{
    public class ConfigTests
    {
        /// <summary>
        /// The expected home-screen order, with mSaldo at index 2.
        /// </summary>
        const string Kolejność = "Home;People;mSaldo;Messages;Mail";

        [Fact]
        public void KontrolaPochodzeniaZatrzymujeKonfiguracje()
        {
            // The device is reset at the start of each test, so no state carries over between
            // tests.
            Urządzenie.Resetuj();
            var komunikaty = Urządzenie.NaWątku(() =>
                typeof(Program).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { new string[0] }));
            // Exactly one message must be shown, and nothing may be registered under the mSaldo
            // key afterwards.
            Assert.StartsWith("Prorgam nie jest poprawnie zainstalowany, lub nie pochodzi z oryginalnej paczki!", Assert.Single(komunikaty));
            Assert.Null(Urządzenie.HKLM(@"Software\Microsoft\CHome\mSaldo", "GUID"));
        }

        [Fact]
        public void ListaWstawiaPanelZaWybranym()
        {
            Urządzenie.Resetuj();
            string[] pokazane = null;
            Urządzenie.NaWątku(() => Application.Run(new lista(Program.Język())), f =>
            {
                ListView lv = f.Controls.OfType<ListView>().Single();
                pokazane = lv.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
                // Focusing item 1 and calling the protected OnItemActivate through reflection
                // imitates the user activating that entry. mSaldo must then go in after it, at
                // index 2, giving the full order in Kolejność.
                lv.Items[1].Focused = true;
                typeof(ListView).GetMethod("OnItemActivate", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(lv, new object[] { EventArgs.Empty });
            });
            Assert.Equal(Urządzenie.Panele.Split(';'), pokazane);
            Assert.Equal(Kolejność, Program.PełnaŚcieżka);
            Assert.Equal(2, Program.IndeksWyboru);
        }

        /// <summary>
        /// These assertions are shared by both screen variants: exactly one success message, the
        /// page GUID and label, and the same order under both the Software and the Security
        /// registry keys.
        /// </summary>
        static void DodajPanel()
        {
            Assert.Equal("mSaldo został dodany do Sliding Panel. Miłej zabawy ;)", Assert.Single(Urządzenie.DodajPanel(Kolejność, 2)));
            Assert.Equal("{2F710F22-9F19-43fa-8F35-9927D246B078}", Urządzenie.HKLM(@"Software\Microsoft\CHome\mSaldo\Page1", "GUID"));
            Assert.Equal("mSaldo", Urządzenie.HKLM(@"Software\Microsoft\CHome\mSaldo\CondensedPage", "PluginLabel"));
            Assert.Equal(Kolejność, Urządzenie.HKLM(@"Software\Microsoft\CHome", "Plugins"));
            Assert.Equal(Kolejność, Urządzenie.HKLM(@"Security\CHome\DefaultSettings", "Plugins"));
        }

        [Fact]
        public void DodaniePaneluNaStandardowymEkranie()
        {
            string telefon = Urządzenie.Resetuj();
            // One literal name, as device.sh links it: Mono's FileStream would map the backslashes.
            System.Diagnostics.Process.Start("touch", "'Program Files\\mSaldo\\settings.exe'").WaitForExit();
            DodajPanel();
            Assert.Equal("{C5A51777-B837-447d-8947-FAF3FF9D570B}", Urządzenie.HKLM(@"Software\Microsoft\CHome\mSaldo", "GUID"));
            Assert.Equal(@"Program Files\mSaldo\settings.exe", Urządzenie.HKLM(@"Software\Microsoft\CHome\mSaldo\Page1", "ACTIONURL"));
            Assert.Equal(@"Program Files\mSaldo\settings.exe", Urządzenie.HKLM(@"Software\Microsoft\CHome\mSaldo\Page1", "SK2URL"));
            var schemat = new XmlDocument();
            schemat.Load(Path.Combine(telefon, "Windows", "home.xml"));
            Assert.Equal(Kolejność, schemat.SelectSingleNode("home/plugin/Plugins/@Order").Value);
        }

        [Fact]
        public void DodaniePaneluNaEkranieProfessional()
        {
            Urządzenie.Resetuj(profesjonalny: true);
            // Sets position 0 in default.plg beside the config assembly first. Reading 2
            // afterwards then proves that adding the panel rewrote the file.
            string plg = Path.Combine(Path.GetDirectoryName(typeof(Update).Assembly.Location), "default.plg");
            var xd = new XmlDocument();
            xd.Load(plg);
            xd.SelectSingleNode("//position").InnerText = "0";
            xd.Save(plg);
            DodajPanel();
            Assert.Equal("{F0A1B246-6E64-40cd-8E15-347D29FF6F18}", Urządzenie.HKLM(@"Software\Microsoft\CHome\mSaldo", "GUID"));
            xd.Load(plg);
            Assert.Equal("2", xd.SelectSingleNode("//position").InnerText);
        }
    }
}
