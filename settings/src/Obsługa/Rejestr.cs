/*
 * Wraps registry reads, writes and key creation for the three hives that Klucz selects. For HKLM,
 * writes and key creation are rooted at Software\Microsoft\CHome, but reads take the subkey as a
 * full path from the hive root. Callers therefore pass different path forms to the write and read
 * methods. Each method opens a key, does one operation and closes it.
 */
using System;
using Microsoft.Win32;

namespace settings.Obsługa
{
    static class Rejestr
    {
        /// <summary>
        /// Enum odpowiadający za wybór rodzaju klucza
        /// </summary>
        public enum Klucz
        {
            HKLM,
            HKCU,
            HKCR
        }

        /// <summary>
        /// Funkcja do zapisu do rejestru
        /// </summary>
        /// <param name="kl"></param>
        /// <param name="subkey"></param>
        /// <param name="obiekt"></param>
        /// <param name="wartość"></param>
        public static void ZapiszDoRejestru(Klucz kl, string subkey, string obiekt, object wartość)
        {
            RegistryKey k = null;
            switch (kl)
            {
                case Klucz.HKCR:
                    try {
                        // HKCR opens an existing key writable, and a failure leaves k null.
                        k = Registry.ClassesRoot.OpenSubKey(subkey, true);
                    } catch { }
                    break;
                case Klucz.HKCU:
                    // HKCU creates the subkey when it is absent, so a missing key is created
                    // instead of being left null.
                    k = Registry.CurrentUser.CreateSubKey(@subkey);
                    break;
                case Klucz.HKLM:
                    k = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\CHome\" + subkey, true);
                    // A missing HKLM subkey is created under CHome and reopened writable.
                    // CreateSubKey also accepts nested paths such as mSaldo\A.
                    if (k == null) {
                        k = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\CHome", true);
                        k.CreateSubKey(subkey).Close();
                        k.Close();
                        k = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\CHome\" + subkey, true);
                    }
                    break;
            }
            // The stored kind follows the .NET type of wartość, so an int becomes a DWORD and a
            // string becomes a string value.
            k.SetValue(obiekt, wartość);
            k.Close();
        }

        /// <summary>
        /// Funkcja do odczytu z rejestru
        /// </summary>
        /// <param name="subkey"></param>
        /// <param name="obiekt"></param>
        /// <returns></returns>
        public static string OdczytajZRejestru(Klucz kl, string subkey, string obiekt)
        {
            RegistryKey k = null;
            switch (kl)
            {
                case Klucz.HKCR:
                    k = Registry.ClassesRoot.OpenSubKey(@subkey);
                    break;
                case Klucz.HKCU:
                    k = Registry.CurrentUser.OpenSubKey(@subkey);
                    break;
                case Klucz.HKLM:
                    k = Registry.LocalMachine.OpenSubKey(@subkey);
                    break;
            }
            // A missing key returns null, and so does a missing value below. Program tests for
            // this null.
            if (k == null)
                return null;
            object raw = k.GetValue(obiekt);
            // Values that are not strings come back through ToString, so a DWORD of 0 reads as
            // "0".
            string value = raw == null ? null : raw.ToString();
            k.Close();
            return value;
        }

        /// <summary>
        /// Funkcja do utworzenia klucza w rejestrze
        /// </summary>
        /// <param name="kl"></param>
        /// <param name="subkey"></param>
        /// <param name="nazwa_klucza"></param>
        public static void StwórzKlucz(Klucz kl, string subkey, string nazwa_klucza)
        {
            RegistryKey k = null;
            switch (kl)
            {
                // Only HKLM selects a key, rooted at CHome, and that parent subkey must already
                // exist.
                case Klucz.HKLM:
                    k = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\CHome\" + subkey, true);
                    break;
            }
            k.CreateSubKey(nazwa_klucza).Close();
            k.Close();
        }

    }
}
