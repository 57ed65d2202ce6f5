namespace RemoteSignatureClientService.Models;

/// <summary>
/// Credentials are used only when User is set.
/// </summary>
public class ProxyConfig
{
    public string Url { get; set; }
    public string User { get; set; }
    public string Password { get; set; }
}
