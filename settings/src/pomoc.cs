/*
 * Holds fixed Polish help texts, one public static string per settings option, with no logic of
 * its own.
 */
using System.Windows.Forms;

namespace settings
{
    public static class Pomoc
    {
        /// <summary>
        /// The texts for the identifier and password give their expected lengths, 8 and 6 digits.
        /// </summary>
        public static string ID =  "8 cyfrowy identyfikator klienta. Taki sam, jakiego używamy do logowania przez stronę www.";
        public static string Hasło = "6 cyfrowe hasło dostępowe ustalane z poziomu kanału internetowego.";
        public static string Zapisz = "Zapisuje i zakodowuje aktualne dane użytkownika. Dzięki temu przy każdym sprawdzaniu salda nie trzeba ich podawać.";
        public static string Suma = "Kiedy mSaldo jest zwinięte (nie aktywne) wyświetlana jest suma wszystkich sald z dostępnych rachunków.";
        /// <summary>
        /// This text and the one below describe two exclusive modes: waiting for the delivery
        /// report (about 2 minutes) versus not waiting (a few seconds).
        /// </summary>
        public static string TrybBezpieczny = "Tryb Bezpieczny wysyła SMS i czeka na raport doręczenia. Działa wolniej (ok 2 minut) ale nie sprawia problemów.";
        public static string TrybSzybki = "Tryb Szybki wysyła SMS i nie oczekuje na raport. Całość trwa kilka sekund ale może czasem sprawiać problemy jeżeli godzina otrzymania SMSa jest wcześniejsza niż godzina w urządzeniu.";
        public static string UkrywajSaldo = "Po wyświetleniu wszystkich sald będzie odliczany czas, po którym salda zostaną ukryte do momentu kolejnego sprawdzenia.";
        /// <summary>
        /// This text states that the hide delay is given in seconds.
        /// </summary>
        public static string Czas = "Czas w sekundach po którym salda zostaną ukryte.";
    }
}
