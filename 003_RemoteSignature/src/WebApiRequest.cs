/*
 * POSTs a request object as JSON to a path under a base URI and deserializes the JSON answer into
 * the response type, using Newtonsoft.Json on both sides. Post blocks until the call completes.
 */
using Newtonsoft.Json;
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace RemoteSignature
{
    /// <summary>
    /// RemoteSignatureConfiguration が登録した "core" クライアントで JSON を POST します
    /// </summary>
    internal class WebApiRequest
    {
        private readonly Uri _uri;
        private readonly IHttpClientFactory _httpClientFactory;

        public WebApiRequest(Uri uri, IHttpClientFactory httpClientFactory)
        {
            _uri = uri;
            _httpClientFactory = httpClientFactory;
        }

        public TResponse Post<TRequest, TResponse>(string methodUri, TRequest request)
        {
            // UIスレッドから呼ばれるため、スレッドプールで待ちます
            return Task.Run(() => PostAsync<TRequest, TResponse>(methodUri, request)).GetAwaiter().GetResult();
        }

        private async Task<TResponse> PostAsync<TRequest, TResponse>(string methodUri, TRequest request)
        {
            // The client is not disposed here, as is usual for IHttpClientFactory clients, whose
            // handlers are pooled by the factory.
            var client = _httpClientFactory.CreateClient("core");
            using (var content = new StringContent(JsonConvert.SerializeObject(request), Encoding.UTF8, "application/json"))
            using (var response = await client.PostAsync(new Uri(_uri, methodUri), content).ConfigureAwait(false))
            {
                // A non-success status throws HttpRequestException before the body is read, so
                // only 2xx answers are deserialized.
                response.EnsureSuccessStatusCode();
                return JsonConvert.DeserializeObject<TResponse>(await response.Content.ReadAsStringAsync().ConfigureAwait(false));
            }
        }
    }
}
