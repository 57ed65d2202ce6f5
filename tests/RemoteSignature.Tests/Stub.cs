using System.Buffers.Text;
using System.Security.Cryptography.Xml;
using System.Text;
using System.Text.Json;
using System.Xml;

namespace RemoteSignature.Tests;

/// <summary>
/// Signs in at the stand-in that tests/run.sh starts, reads the test data, and checks every
/// Signature of a signed document as the client does.
/// </summary>
static class Stub
{
    public static readonly Uri Uri = new("http://127.0.0.1:5100/");
    private static readonly HttpClient Http = new() { BaseAddress = Uri };

    public static string Login(string id)
    {
        Http.GetStringAsync($"auth/login?secondarycert-id={id}").GetAwaiter().GetResult();
        return Http.GetStringAsync($"auth/token?secondarycert-id={id}").GetAwaiter().GetResult();
    }

    public static string Login() => Login(Guid.NewGuid().ToString("N"));

    public static void Logout(string id) => Http.GetStringAsync($"auth/logout?secondarycert-id={id}").GetAwaiter().GetResult();

    public static string Data(string name) => File.ReadAllText(Path.Combine("data", name));

    public static string Base64(string text) => Convert.ToBase64String(Encoding.UTF8.GetBytes(text));

    /// <summary>
    /// A JWT with a signature that the stand-in did not make.
    /// </summary>
    public static string Jwt(object payload) =>
        "eyJhbGciOiJIUzI1NiJ9." + Base64Url.EncodeToString(JsonSerializer.SerializeToUtf8Bytes(payload)) + ".c2lnbmF0dXJl";

    public static string ForeignToken() => Jwt(new { sub = "someone", exp = DateTimeOffset.UtcNow.AddHours(1).ToUnixTimeSeconds() });

    public static bool[] CheckSignatures(string xml)
    {
        var document = new XmlDocument { PreserveWhitespace = true };
        document.LoadXml(xml);
        return document.GetElementsByTagName("Signature", SignedXml.XmlDsigNamespaceUrl).Cast<XmlElement>().Select(element =>
        {
            var signedXml = new SignedXml(document);
            signedXml.LoadXml(element);
            return signedXml.CheckSignature();
        }).ToArray();
    }
}
