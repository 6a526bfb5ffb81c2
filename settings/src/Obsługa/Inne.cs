using System;
using System.Text;
using System.Runtime.InteropServices;

namespace settings.Obsługa
{
    /// <summary>
    /// Obsługa niesklasyfikowanych funkcji
    /// </summary>
    public static class Inne
    {
        /// <summary>
        /// Pobranie bezpośredniej funkcji Win32 API do ustawiania kursorów
        /// </summary>
        [DllImport("coredll.dll")]
        private static extern IntPtr SetCursor(IntPtr hCursor);

        /// <summary>
        /// Funkcja do wyłączania kursora
        /// </summary>
        public static void wyłącz_ten_pierdolony_waitcursor()
        {
            // A null cursor handle removes the cursor from the screen, which hides the wait
            // cursor.
            Inne.SetCursor(IntPtr.Zero);
        }

        /// <summary>
        /// Funkcja do kodowania ciągów znakowych do base64
        /// </summary>
        /// <param name="str">ciąg znakowy</param>
        /// <returns></returns>
        public static string Encode(string str)
        {
            // An empty string or a single space returns "" without encoding. Example: "ab" is two
            // UTF-8 bytes and encodes to "YWI=".
            if ((str != "") & (str != " "))
            {
                byte[] b = System.Text.Encoding.UTF8.GetBytes(str);
                return Convert.ToBase64String(b);
            }
            else
                return "";
        }



        /// <summary>
        /// Funkcja do dekodowania ciągów znakowych z base64
        /// </summary>
        /// <param name="str">ciąg znakowy</param>
        /// <returns></returns>
        public static string Decode(string str)
        {
            if ((str != "") & (str != " "))
            {
                // Input that is not valid Base64 throws FormatException here.
                byte[] b = Convert.FromBase64String(str);
                return System.Text.Encoding.UTF8.GetString(b, 0, b.Length);
            }
            else
                return "";
        }
    }
}
