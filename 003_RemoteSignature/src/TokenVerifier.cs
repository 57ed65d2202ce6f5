/*
 * Fetches the token stored for a secondary certificate id with a GET to the client adapter and
 * parses the body as a Token, blocking the caller until the answer arrives.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace RemoteSignature
{
    /// <summary>
    /// クライアントアダプタから職員キーのトークンを取得します
    /// </summary>
    public class TokenVerifier
    {
        private readonly Uri _clientAdapterUri;

        public TokenVerifier(Uri clientAdapterUri)
        {
            _clientAdapterUri = clientAdapterUri;
        }

        /// <summary>
        /// トークンが無ければ "Token Not Found." の例外になります
        /// </summary>
        /// <param name="secondaryCertId">職員キー</param>
        public Token Get(string secondaryCertId)
        {
            // The path is resolved against the base URI: a base ending in a slash keeps its path,
            // and without one its last segment is replaced. A null id is sent as an empty value.
            var uri = new Uri(_clientAdapterUri, "auth/token?secondarycert-id=" + Uri.EscapeDataString(secondaryCertId ?? string.Empty));
            // UIスレッドから呼ばれるため、スレッドプールで待ちます
            return Task.Run(() => GetAsync(uri)).GetAwaiter().GetResult();
        }

        private static async Task<Token> GetAsync(Uri uri)
        {
            using (var client = new HttpClient())
            using (var response = await client.GetAsync(uri).ConfigureAwait(false))
            {
                if (response.StatusCode == HttpStatusCode.NotFound)
                {
                    throw new Exception("Token Not Found.");
                }
                // Any other non-success status throws HttpRequestException, and a success body
                // that is not a JWT throws from the Token constructor.
                response.EnsureSuccessStatusCode();
                return new Token(await response.Content.ReadAsStringAsync().ConfigureAwait(false));
            }
        }
    }
}
