/*
 * Holds the signing server URI, an optional client certificate and proxy, and an
 * IHttpClientFactory that the facades pass to WebApiRequest. The full constructor registers a
 * named client whose handler presents the certificate and uses the proxy when they are given.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Security.Cryptography.X509Certificates;
using Microsoft.Extensions.DependencyInjection;

namespace RemoteSignature
{
    public class RemoteSignatureConfiguration
    {
        public Uri Uri { get; }
        public X509Certificate2 ClientCertificate { get; }
        public WebProxy Proxy { get; }

        public RemoteSignatureConfiguration(string uriText) : this(new Uri(uriText)) { }
        /// <summary>
        /// Sets only the URI. The HttpClientFactory is built only in the three-argument
        /// constructor.
        /// </summary>
        public RemoteSignatureConfiguration(Uri uri)
        {
            Uri = uri;
            ClientCertificate = null;
        }

        public RemoteSignatureConfiguration(string uriText, X509Certificate2 clientCertificate) : this(new Uri(uriText), clientCertificate) { }
        public RemoteSignatureConfiguration(Uri uri, X509Certificate2 clientCertificate) : this(uri, clientCertificate, null) { }
        public RemoteSignatureConfiguration(Uri uri, X509Certificate2 clientCertificate, WebProxy proxy)
        {
            Uri = uri;
            ClientCertificate = clientCertificate;
            Proxy = proxy;

            // HttpClientへの証明書のセット
            ServiceCollection serviceCollection = new ServiceCollection();

            // The handler lambda runs when the factory builds a handler, and it reads the
            // properties assigned above.
            serviceCollection.AddHttpClient("core")
                .ConfigurePrimaryHttpMessageHandler(() =>
                {
                    var httpClientHandler = new HttpClientHandler();
                    if (ClientCertificate != null)
                    {
                        // Manual is needed for HttpClientHandler to send the certificates added to
                        // ClientCertificates.
                        httpClientHandler.ClientCertificateOptions = ClientCertificateOption.Manual;
                        httpClientHandler.ClientCertificates.Add(ClientCertificate);
                    }
                    if (Proxy != null)
                    {
                        httpClientHandler.UseProxy = true;
                        httpClientHandler.Proxy = Proxy;
                    }
                    return httpClientHandler;
                });

            // A new service provider is built for each configuration, so each instance has its own
            // factory.
            HttpClientFactory = serviceCollection.BuildServiceProvider().GetService<IHttpClientFactory>();
        }

        public IHttpClientFactory HttpClientFactory { get; }
    }
}
