using Microsoft.Win32;

namespace mSaldo.Obsługa
{
    /// <summary>
    /// HKLM paths are taken relative to Software\Microsoft\CHome for writes and key creation, but
    /// as full paths for reads.
    /// </summary>
    static class Rejestr
    {
        public enum Klucz
        {
            HKLM,
            HKCU,
            HKCR
        }

        /// <summary>
        /// For HKCU a missing subkey is created. For HKCR a failed open leaves temp null, and
        /// SetValue then throws.
        /// </summary>
        public static void ZapiszDoRejestru(Klucz kl, string subkey, string obiekt, object wartość)
        {
            RegistryKey temp = null;
            switch (kl)
            {
                case Klucz.HKCR:
                    try
                    {
                        temp = Registry.ClassesRoot.OpenSubKey(subkey, true);
                    }
                    catch { }
                    break;
                case Klucz.HKCU:
                    temp = Registry.CurrentUser.CreateSubKey(subkey);
                    break;
                case Klucz.HKLM:
                    temp = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\CHome\" + subkey, true);
                    // A missing HKLM subkey is created first and then opened again for writing.
                    if (temp == null)
                    {
                        temp = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\CHome", true);
                        temp.CreateSubKey(subkey).Close();
                        temp.Close();
                        temp = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\CHome\" + subkey, true);
                    }
                    break;
            }
            temp.SetValue(obiekt, wartość);
            temp.Close();
        }

        /// <summary>
        /// This throws if the key or the value is missing, because GetValue would return null.
        /// </summary>
        public static string OdczytajZRejestru(Klucz kl, string subkey, string obiekt)
        {
            RegistryKey temp = null;
            switch (kl)
            {
                case Klucz.HKCR:
                    temp = Registry.ClassesRoot.OpenSubKey(subkey);
                    break;
                case Klucz.HKCU:
                    temp = Registry.CurrentUser.OpenSubKey(subkey);
                    break;
                case Klucz.HKLM:
                    temp = Registry.LocalMachine.OpenSubKey(subkey);
                    break;
            }
            object zwrot = temp.GetValue(obiekt);
            temp.Close();
            return zwrot.ToString();
        }


        /// <summary>
        /// Only HKLM is handled. Any other Klucz leaves temp null, and the call then throws.
        /// </summary>
        public static void StwórzKlucz(Klucz kl, string subkey, string nazwa_klucza)
        {
            // kl - skrót do HKLM, HKCU lub HKCR
            //subkey -> np. Software\Microsoft\CHome\mSaldo, bez znaku '\' na końcu
            //nazwa_klucza -> normalna rzecz, jak utworzysz subkeya np. CondensedPage
            //powyższy w ostateczności tworzy pełną ścieżkę Software\Microsoft\CHome\mSaldo\CondensedPage

            RegistryKey temp = null;
            switch (kl)
            {
                case Klucz.HKLM:
                    temp = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\CHome\" + subkey, true);
                    break;
            }
            temp.CreateSubKey(nazwa_klucza).Close();
            temp.Close();
        }
    }
}
