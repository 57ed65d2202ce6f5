/*
 * Builds a Token from a JWT by reading its expiry without checking its signature: the payload part
 * is Base64url-decoded, parsed as JSON, and its exp seconds become ExpiresAt.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Text;

namespace RemoteSignature
{
    /// <summary>
    /// 署名用トークン(JWT)。ペイロードの exp を有効期限として読み取ります
    /// </summary>
    public class Token
    {
        /// <summary>
        /// Empty has a null Original and no expiry, so it is both IsEmpty and Expired.
        /// </summary>
        public static Token Empty { get; } = new Token();

        public string Original { get; }

        /// <summary>
        /// exp のないトークンでは null
        /// </summary>
        public DateTimeOffset? ExpiresAt { get; }

        public bool IsEmpty => Original == null;

        /// <summary>
        /// 有効期限が無いか、現在時刻を過ぎていれば true
        /// </summary>
        public bool Expired => ExpiresAt == null || ExpiresAt <= DateTimeOffset.Now;

        private Token() { }

        /// <summary>
        /// JWT でない文字列は例外になります
        /// </summary>
        /// <param name="token">JWT文字列</param>
        public Token(string token)
        {
            var parts = token.Split('.');
            if (parts.Length != 3)
            {
                throw new FormatException("トークンがJWT形式ではありません。");
            }

            // Only the payload is decoded; bad Base64, as in "a.!!!.c", or bad JSON throws before
            // any property is set.
            var payload = JObject.Parse(Encoding.UTF8.GetString(FromBase64Url(parts[1])));
            var exp = payload["exp"];
            Original = token;
            ExpiresAt = exp == null ? (DateTimeOffset?)null : DateTimeOffset.FromUnixTimeSeconds((long)exp);
        }

        private static byte[] FromBase64Url(string text)
        {
            var base64 = text.Replace('-', '+').Replace('_', '/');
            // Padding restores the '=' characters that Base64url drops: a length of 6 gets (4 - 2)
            // % 4 = 2 of them, while a length of 8 gets (4 - 0) % 4 = 0.
            return Convert.FromBase64String(base64.PadRight(base64.Length + (4 - base64.Length % 4) % 4, '='));
        }
    }
}
