/*
 * Certificate file path and password, either alone as the default or keyed by an institution code.
 */
namespace RemoteSignatureClientService.Models;

public class ClientCertificateConfig
{
    public string Path { get; set; }
    public string Password { get; set; }
}

public class ClientCertificateConfigWithCode
{
    public string InstitutionCode { get; set; }
    public string Path { get; set; }
    public string Password { get; set; }
}
