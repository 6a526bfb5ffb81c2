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
            string ped = Rejestr.OdczytajZRejestru(Rejestr.Klucz.HKCU, @"Software\mSaldo", "pass");
            // Any stored password other than "" or " " opens the password form. A missing key or
            // value gives null and opens settings instead.
            if ((ped != "") & (ped != " ") & (ped != null))
            {
                ped = null;
                Application.Run(new Hasło());
            }
            else
            {
                ped = null;
                Application.Run(new Ustawienia());
            }
            ped = null;
        }
    }
}
