/*
 * Converts text to and from Base64 of its UTF-8 bytes; the two methods are inverses, and input
 * that is not Base64 throws FormatException.
 */
using System;
using System.Text;

namespace RemoteSignature.Extensions
{
    public static class Base64StringConvert
    {
        public static string Base64ToUtf(this string base64)
        {
            return Encoding.UTF8.GetString(Convert.FromBase64String(base64));
        }

        public static string UtfToBase64(this string text)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(text));
        }
    }
}
