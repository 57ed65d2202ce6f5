/*
 * Request and response bodies for the sign endpoints: the facades fill the token, digest and
 * institution fields, then read the status and the Base64 SignedXmlData.
 */
using System.Net.Http;
using Microsoft.Extensions.DependencyInjection;

namespace RemoteSignature
{
    class SignatureRequest
    {
        public string Token { get; set; }
        public string Digest { get; set; }
        public string InstitutionCode { get; set; }
        public string InstitutionName { get; set; }
    }

    class SignatureResponse
    {
        public string StatusCode { get; set; }
        public string StatusMessage { get; set; }
        public string SignedXmlData { get; set; }
    }
}
