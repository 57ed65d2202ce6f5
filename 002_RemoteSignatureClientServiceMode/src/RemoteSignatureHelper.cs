/*
 * Builds signing facades for an institution code. Each facade is configured with the server URI, a
 * client certificate and an optional proxy. The constructor reads IOptions<Config> once and loads
 * every certificate and the proxy up front, so certificate setting errors surface when this
 * singleton is first resolved. Certificates are kept in a dictionary keyed by institution code,
 * with the default certificate under the empty-string key. GetCert picks an exact code match first
 * and falls back to that default.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Security;
using System.Security.Cryptography.X509Certificates;
using Microsoft.Extensions.Options;
using RemoteSignature;

namespace RemoteSignatureClientService.Models;

public class RemoteSignatureHelper
{
    private readonly Config _config;
    private readonly Uri _uri;
    private readonly Dictionary<string, X509Certificate2> _certs;
    private readonly WebProxy _proxy;

    public RemoteSignatureHelper(IOptions<Config> config)
    {
        _config = config.Value;
        _uri = new Uri(_config.Api.Uri);
        _certs = CreateCerts();
        _proxy = CreateProxy();
    }

    /// <summary>
    /// Copies the characters one by one into a SecureString and makes it read-only before it is
    /// passed to TakeCertificate.
    /// </summary>
    private SecureString CreateSecureString(string value)
    {
        var ss = new SecureString();
        foreach (var c in value)
        {
            ss.AppendChar(c);
        }
        ss.MakeReadOnly();
        return ss;
    }

    private Dictionary<string, X509Certificate2> CreateCerts()
    {
        var dict = new Dictionary<string, X509Certificate2>();

        if (!string.IsNullOrWhiteSpace(_config.Api.ClientCertificate?.Path))
        {
            var certStore = new CertificateStore(_config.Api.ClientCertificate.Path);
            var password = CreateSecureString(_config.Api.ClientCertificate.Password);
            var cert = certStore.TakeCertificate(password);
            // The empty-string key marks the default certificate, which GetCert uses as its
            // fallback.
            dict.Add("", cert);
        }

        if (_config.Api.ClientCertificates != null)
        {
            foreach (var item in _config.Api.ClientCertificates)
            {
                // An entry with a blank code is skipped entirely. A non-blank code must be exactly
                // 10 characters, or the exception ends construction. A valid code with a blank
                // Path adds nothing, so requests for that code fall back to the default
                // certificate.
                if (!string.IsNullOrWhiteSpace(item.InstitutionCode))
                {
                    if (item.InstitutionCode?.Length != 10)
                    {
                        throw new KeyNotFoundException($"ClientCertificatesのInstitutionCodeが１０桁でありません。：{item.InstitutionCode}");
                    }

                    if (!string.IsNullOrWhiteSpace(item.Path))
                    {
                        var certStore = new CertificateStore(item.Path);
                        var password = CreateSecureString(item.Password);
                        var cert = certStore.TakeCertificate(password);
                        // If two entries share a code, Dictionary.Add throws ArgumentException and
                        // construction stops.
                        dict.Add(item.InstitutionCode, cert);
                    }
                }
            }
        }

        return dict;
    }

    /// <summary>
    /// Given certificates for "" and "1234567890", the code "1234567890" gets its own certificate
    /// and "0000000001" gets the default. With no "" entry, "0000000001" throws
    /// KeyNotFoundException. A null code makes ContainsKey throw ArgumentNullException.
    /// </summary>
    private X509Certificate2 GetCert(string institutionCode)
    {
        X509Certificate2 cert = null;
        if (_certs.ContainsKey(institutionCode))
        {
            cert = _certs[institutionCode];
        }
        else if (_certs.ContainsKey(""))
        {
            cert = _certs[""];
        }

        if (cert == null)
        {
            throw new KeyNotFoundException($"証明書が見つかりません。医療機関コード：{institutionCode}");
        }

        return cert;
    }

    private WebProxy CreateProxy()
    {
        if (string.IsNullOrEmpty(_config.Proxy?.Url))
        {
            return null;
        }

        var proxy = new WebProxy(_config.Proxy.Url);
        if (!string.IsNullOrEmpty(_config.Proxy.User))
        {
            proxy.Credentials = new NetworkCredential(_config.Proxy.User, _config.Proxy.Password);
        }
        return proxy;
    }

    public Token CreateToken(string token)
    {
        return new Token(token);
    }

    public SignaturePrescriptionFacade CreatePrescriptionFacade(string institutionCode)
    {
        var cert = GetCert(institutionCode);
        // Each call creates a new configuration and facade, but all of them share the cached
        // certificate and proxy instances.
        var configuration = new RemoteSignatureConfiguration(_uri, cert, _proxy);
        return new SignaturePrescriptionFacade(configuration);
    }

    public SignatureDispensingFacade CreateDispensingFacade(string institutionCode)
    {
        var cert = GetCert(institutionCode);
        var configuration = new RemoteSignatureConfiguration(_uri, cert, _proxy);
        return new SignatureDispensingFacade(configuration);
    }

    public SignatureDocumentFacade CreateDocumentFacade(string institutionCode)
    {
        var cert = GetCert(institutionCode);
        var configuration = new RemoteSignatureConfiguration(_uri, cert, _proxy);
        return new SignatureDocumentFacade(configuration);
    }
}
