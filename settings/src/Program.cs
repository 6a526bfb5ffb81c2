/*
 * Starts the application by reading the saved pass value from HKCU\Software\mSaldo. When that
 * value is anything other than null, empty text or a single space, the Hasło form runs. Otherwise
 * the Ustawienia form opens directly.
 */
using System;
using System.Windows.Forms;
using settings.Obsługa;

namespace settings
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [MTAThread]
        static void Main()
        {
            string zapisane_hasło = Rejestr.OdczytajZRejestru(Rejestr.Klucz.HKCU, @"Software\mSaldo", "pass");
            if ((zapisane_hasło != "") & (zapisane_hasło != " ") & (zapisane_hasło != null))
            {
                zapisane_hasło = null;
                Application.Run(new Hasło());
            }
            else
            {
                zapisane_hasło = null;
                Application.Run(new Ustawienia());
            }
            zapisane_hasło = null;
        }
    }
}
