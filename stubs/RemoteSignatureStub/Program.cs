// Stand-in for the two outside servers that the project talks to and that can't be had here:
// the sign-in service ("client adapter": login pages, logout, handing out a token) and the remote
// signing server (signs a digest with the signer's key). It issues its own HS256 tokens and signs
// with an RSA key and a self-signed certificate, all made at start-up. client.p12 beside this file
// (password "password") is the test client certificate that the client and the service name.
using System.Buffers.Text;
using System.Collections.Concurrent;
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Text;
using System.Text.Json;
using System.Xml;
using Microsoft.AspNetCore.Mvc;

const string Dsig = SignedXml.XmlDsigNamespaceUrl;
const string Xsi = "http://www.w3.org/2001/XMLSchema-instance";

var builder = WebApplication.CreateBuilder(args);
// Answers keep the property names of the signing server: StatusCode, StatusMessage, SignedXmlData.
builder.Services.ConfigureHttpJsonOptions(options => options.SerializerOptions.PropertyNamingPolicy = null);
var app = builder.Build();

var tokenKey = RandomNumberGenerator.GetBytes(32);
var tokens = new ConcurrentDictionary<string, string>();
using var signerKey = RSA.Create(2048);
using var signer = new CertificateRequest("CN=RemoteSignatureStub Signer", signerKey, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1)
    .CreateSelfSigned(DateTimeOffset.Now.AddDays(-1), DateTimeOffset.Now.AddYears(1));

// The element each endpoint's Reference points at. The prescription and dispensing documents
// declare xmlns:xsi on their root, and inclusive C14N carries that declaration into SignedInfo
// when the signature is checked in place, so SignedInfo is signed with it.
var kinds = new Dictionary<string, (string Reference, bool Xsi)>(StringComparer.OrdinalIgnoreCase)
{
    ["Prescription"] = ("PrescriptionDocument", true),
    ["Dispensing"] = ("Dispensing", true),
    ["Document"] = ("FHIRDocument", false),
};

foreach (var page in new[] { "auth", "authhpki", "authjpki", "authfido" })
{
    app.MapGet(page + "/login", ([FromQuery(Name = "secondarycert-id")] string? id) =>
    {
        if (string.IsNullOrEmpty(id))
        {
            return Results.BadRequest("secondarycert-id がありません。");
        }
        tokens[id] = IssueToken(id);
        return Page($"{id} でログインしました。");
    });
}

app.MapGet("auth/logout", ([FromQuery(Name = "secondarycert-id")] string? id) =>
{
    tokens.TryRemove(id ?? "", out _);
    return Page($"{id} をログアウトしました。");
});

app.MapGet("auth/token", ([FromQuery(Name = "secondarycert-id")] string? id) =>
    tokens.TryGetValue(id ?? "", out var token) ? Results.Text(token) : Results.NotFound());

app.MapGet("v1/EchoTime", () => DateTimeOffset.Now.ToString("o"));

app.MapPost("v1/Signature/{kind}/Sign", (string kind, SignRequest request) =>
{
    if (!kinds.TryGetValue(kind, out var target))
    {
        return Results.NotFound();
    }
    var failure = CheckToken(request.Token)
        ?? (string.IsNullOrEmpty(request.Digest) ? new SignResponse("3", "ダイジェスト値がありません。", null) : null);
    return Results.Json(failure ?? new SignResponse("0", "正常終了", CreateSignature(kind, target.Reference, target.Xsi, request.Digest!)));
});

app.Run();

string IssueToken(string id)
{
    var header = Base64Url.EncodeToString(JsonSerializer.SerializeToUtf8Bytes(new { alg = "HS256", typ = "JWT" }));
    var payload = Base64Url.EncodeToString(JsonSerializer.SerializeToUtf8Bytes(new { sub = id, exp = DateTimeOffset.UtcNow.AddHours(1).ToUnixTimeSeconds() }));
    return $"{header}.{payload}.{Base64Url.EncodeToString(HMACSHA256.HashData(tokenKey, Encoding.ASCII.GetBytes(header + "." + payload)))}";
}

// null when the token is one that this stand-in signed and it has not expired.
SignResponse? CheckToken(string? token)
{
    try
    {
        var parts = token!.Split('.');
        if (parts.Length == 3 && CryptographicOperations.FixedTimeEquals(Base64Url.DecodeFromChars(parts[2]),
                HMACSHA256.HashData(tokenKey, Encoding.ASCII.GetBytes(parts[0] + "." + parts[1]))))
        {
            var exp = JsonDocument.Parse(Base64Url.DecodeFromChars(parts[1])).RootElement.GetProperty("exp").GetInt64();
            return exp > DateTimeOffset.UtcNow.ToUnixTimeSeconds() ? null : new SignResponse("2", "トークンの有効期限が切れています。", null);
        }
    }
    catch (Exception)
    {
        // Falls through: text that is not a JWT of this stand-in is refused like a foreign one.
    }
    return new SignResponse("1", "トークンが不正です。", null);
}

string CreateSignature(string kind, string reference, bool xsi, string digest)
{
    var signature = new XmlDocument { PreserveWhitespace = true };
    signature.LoadXml($"<Signature xmlns=\"{Dsig}\" Id=\"{kind}Signature\"><SignedInfo>"
        + $"<CanonicalizationMethod Algorithm=\"{SignedXml.XmlDsigC14NTransformUrl}\"/>"
        + $"<SignatureMethod Algorithm=\"{SignedXml.XmlDsigRSASHA256Url}\"/>"
        + $"<Reference URI=\"#{reference}\"><DigestMethod Algorithm=\"{SignedXml.XmlDsigSHA256Url}\"/><DigestValue/></Reference>"
        + $"</SignedInfo><SignatureValue/><KeyInfo><X509Data><X509Certificate>{Convert.ToBase64String(signer.RawData)}</X509Certificate></X509Data></KeyInfo></Signature>");
    var ns = new XmlNamespaceManager(signature.NameTable);
    ns.AddNamespace("ds", Dsig);
    signature.SelectSingleNode("//ds:DigestValue", ns)!.InnerText = digest;

    var signedInfo = new XmlDocument { PreserveWhitespace = true };
    signedInfo.LoadXml(signature.SelectSingleNode("//ds:SignedInfo", ns)!.OuterXml);
    if (xsi)
    {
        signedInfo.DocumentElement!.SetAttribute("xmlns:xsi", Xsi);
    }
    var c14n = new XmlDsigC14NTransform();
    c14n.LoadInput(signedInfo);
    var canonical = (Stream)c14n.GetOutput(typeof(Stream));
    signature.SelectSingleNode("//ds:SignatureValue", ns)!.InnerText =
        Convert.ToBase64String(signerKey.SignData(canonical, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1));

    return Convert.ToBase64String(Encoding.UTF8.GetBytes(signature.OuterXml));
}

IResult Page(string message) =>
    Results.Content($"<html><body><p>{WebUtility.HtmlEncode(message)}</p></body></html>", "text/html; charset=utf-8");

record SignRequest(string? Token, string? Digest, string? InstitutionCode, string? InstitutionName);

record SignResponse(string StatusCode, string StatusMessage, string? SignedXmlData);
