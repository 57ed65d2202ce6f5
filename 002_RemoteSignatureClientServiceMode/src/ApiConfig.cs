/*
 * Signing server base URI, a default client certificate and per-institution client certificates.
 */
namespace RemoteSignatureClientService.Models;

public class ApiConfig
{
    public string Uri { get; set; }
    public ClientCertificateConfig ClientCertificate { get; set; }
    public ClientCertificateConfigWithCode[] ClientCertificates { get; set; }
}
