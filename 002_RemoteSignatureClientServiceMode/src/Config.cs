/*
 * Root of the bound "Config" section: API, proxy, CORS and HTTPS-redirection switches.
 */
namespace RemoteSignatureClientService.Models;

public class Config
{
    public ApiConfig Api { get; set; }
    public bool UseHttpsRedirection { get; set; }
    public bool UseCors { get; set; }
    public ProxyConfig Proxy { get; set; }
}
