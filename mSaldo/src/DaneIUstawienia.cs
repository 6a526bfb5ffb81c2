using System;

using mSaldo.Obsługa;

namespace mSaldo
{
    /// <summary>
    /// Klasa przechowywująca dane poufne i ustawienia programu.
    /// </summary>
    public static class DaneIUstawienia
    {
        #region Dane do odpowiedzi SMS

        public static string ID;
        public static string pass;

        #endregion

        #region Ustawienia

        /// <summary>
        /// Ustawienie trybu programu. 
        /// 0 = bezpieczny
        /// 1 = szybki 
        /// </summary>
        public static int Tryb;
        public static int Dane;
        /// <summary>
        /// Ustawienie informujące Snapshot czy sumować czy nie sumować pieniądze ze wszystkich rachunków.
        /// </summary>
        public static bool Suma;
        /// <summary>
        /// Ustawienie informujące o ilości sekund po których saldo ma zostać ukryte.
        /// </summary>
        public static int Czas;
        /// <summary>
        /// Ustawienie informujące czy ukrywac po określonym czasie saldo.
        /// </summary>
        public static bool UkryjSaldo;

        #endregion

        #region Metoda WczytajUstawienia

        /// <summary>
        /// Metoda wczytuje wszystkie wręstwy i ustawienia z rejestru. Podczas próby odczytu błędu wczytywana jest wartość domyślna.
        /// </summary>
        public static void WczytajUstawienia()
        {

            // Each default is assigned before its read, so a missing or unreadable registry value
            // keeps the default; the empty catch discards only that one failure.
            UkryjSaldo = false;
            try
            {
                // The stored number is converted to Int16 and then to bool: 0 gives false, any
                // other value gives true.
                UkryjSaldo = Convert.ToBoolean(Convert.ToInt16(Rejestr.OdczytajZRejestru(Rejestr.Klucz.HKCU, @"Software\mSaldo", "ukrywajSaldo")));
            }
            catch { }

            Tryb = 1;
            try
            {
                // A value outside the Int16 range throws and keeps the default 1; nothing limits
                // Tryb to 0 or 1.
                Tryb = Convert.ToInt16(Rejestr.OdczytajZRejestru(Rejestr.Klucz.HKCU, @"Software\mSaldo", "tryb"));
            }
            catch { }

            Suma = true;
            try
            {
                Suma = Convert.ToBoolean(Convert.ToInt16(Rejestr.OdczytajZRejestru(Rejestr.Klucz.HKCU, @"Software\mSaldo", "suma")));
            }
            catch { }


            // By default the balance is hidden after 60 seconds.
            Czas = 60;
            try
            {
                Czas = Convert.ToInt16(Rejestr.OdczytajZRejestru(Rejestr.Klucz.HKCU, @"Software\mSaldo", "czas"));
            }
            catch { }

        }          

        #endregion
    }
}
