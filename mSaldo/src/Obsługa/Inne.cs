/*
 * Provides a native cursor call and converts strings to and from Base64 over UTF-8 bytes. Encode
 * and Decode are inverses, except that empty or single-space input yields an empty string.
 */
using System;
using System.Text;
using Microsoft.Win32;
using System.Runtime.InteropServices;

namespace mSaldo.Obsługa
{
    public static class Inne
    {
        [DllImport("coredll.dll")]
        private extern static IntPtr SetCursor(IntPtr hCursor);

        public static void wyłącz_ten_pierdolony_waitcursor()
        {
            SetCursor(IntPtr.Zero);
        }
        public static string Encode(string str)
        {
            // Both checks always run because & does not short-circuit. For example, "ab" becomes
            // bytes 0x61 0x62 and encodes to "YWI=".
            if ((str != "") & (str != " "))
            {
                var encbuff = System.Text.Encoding.UTF8.GetBytes(str);
                return Convert.ToBase64String(encbuff);
            }
            else
                return "";
        }

        public static string Decode(string str)
        {
            if ((str != "") & (str != " "))
            {
                var decbuff = Convert.FromBase64String(str);
                return System.Text.Encoding.UTF8.GetString(decbuff, 0, decbuff.Length);
            }
            else
                return "";
        }
    }
}
