/*
 * Drives the signing service end to end in memory through WebApplicationFactory, posting base64
 * CSV or JSON payloads with tokens from the local stub server and verifying every XML signature in
 * the answer. Each test uses the factory derived in the constructor, which sets the default client
 * certificate; one test derives a further factory that swaps it for a per-institution list. Post
 * demands an HTTP success status and reads a SignResponse, so signing failures are checked in the
 * body fields.
 */
using System.Net;
using System.Net.Http.Json;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.DependencyInjection;
using RemoteSignature.Extensions;
using RemoteSignatureClientService.Models.Signature;
using Xunit;

namespace RemoteSignature.Tests;

/// <summary>
/// The service through its real pipeline and controller, signing at the stand-in.
/// </summary>
public class ServiceTests : IClassFixture<WebApplicationFactory<RemoteSignatureClientService.Program>>
{
    private readonly WebApplicationFactory<RemoteSignatureClientService.Program> _factory;

    public ServiceTests(WebApplicationFactory<RemoteSignatureClientService.Program> factory)
    {
        // The certificate path is made absolute from the test process's current directory before
        // it reaches the host's settings.
        _factory = factory.WithWebHostBuilder(builder =>
            builder.UseSetting("Config:Api:ClientCertificate:Path", Path.GetFullPath("client.p12")));
    }

    [Fact]
    public async Task PrescriptionEndpoint_AnswersTheWholeSignedDocument()
    {
        // Login signs in under a fresh random id, so each call gets its own token.
        var response = await Post(_factory, "signature/prescription/sign", new { token = Stub.Login(), csvData = Stub.Base64(Stub.Data("prescription.csv")) });

        Assert.True(response.IsSuccess);
        Assert.Equal("0", response.StatusCode);
        // CheckSignatures gives one flag per ds:Signature element, so a single true means exactly
        // one signature was found and it verified.
        Assert.Equal(new[] { true }, Stub.CheckSignatures(response.SignedXmlData.Base64ToUtf()));
    }

    [Fact]
    public async Task DispensingEndpoint_SignsWithAndWithoutAPrescription()
    {
        var token = Stub.Login();
        var prescription = await Post(_factory, "signature/prescription/sign", new { token, csvData = Stub.Base64(Stub.Data("prescription.csv")) });

        // The signed prescription goes back still base64-encoded, and the answer must then hold
        // two signatures that both verify.
        var referenced = await Post(_factory, "signature/dispensing/sign", new { token, csvData = Stub.Base64(Stub.Data("dispensing.csv")), prescriptionXml = prescription.SignedXmlData });
        // The cast gives the anonymous type a string property, so prescriptionXml is sent as JSON
        // null.
        var alone = await Post(_factory, "signature/dispensing/sign", new { token, csvData = Stub.Base64(Stub.Data("dispensing.csv")), prescriptionXml = (string)null });

        Assert.Equal(new[] { true, true }, Stub.CheckSignatures(referenced.SignedXmlData.Base64ToUtf()));
        Assert.Equal(new[] { true }, Stub.CheckSignatures(alone.SignedXmlData.Base64ToUtf()));
    }

    [Fact]
    public async Task DocumentEndpoint_AnswersTheSignedDocument()
    {
        var response = await Post(_factory, "signature/Document/sign", new { token = Stub.Login(), jsonData = Stub.Base64(Stub.Data("document.json")) });

        Assert.True(response.IsSuccess);
        Assert.Equal(new[] { true }, Stub.CheckSignatures(response.SignedXmlData.Base64ToUtf()));
    }

    [Fact]
    public async Task ABadToken_AnswersTheStandInsCodeAndMessage()
    {
        // This token carries an expiry an hour ahead but a signature the stub server did not make.
        var response = await Post(_factory, "signature/prescription/sign", new { token = Stub.ForeignToken(), csvData = Stub.Base64(Stub.Data("prescription.csv")) });

        Assert.False(response.IsSuccess);
        Assert.Equal("1", response.StatusCode);
        Assert.Equal("トークンが不正です。", response.StatusMessage);
        Assert.Null(response.SignedXmlData);
    }

    [Fact]
    public async Task TheCertificateIsChosenByTheInstitutionCodeInTheCsv()
    {
        // No default certificate: only the institution 1312345678 has one.
        var factory = _factory.WithWebHostBuilder(builder => builder
            .UseSetting("Config:Api:ClientCertificate:Path", "")
            .UseSetting("Config:Api:ClientCertificates:0:InstitutionCode", "1312345678")
            .UseSetting("Config:Api:ClientCertificates:0:Path", Path.GetFullPath("client.p12"))
            .UseSetting("Config:Api:ClientCertificates:0:Password", "password"));
        var token = Stub.Login();

        var own = await Post(factory, "signature/prescription/sign", new { token, csvData = Stub.Base64(Stub.Data("prescription.csv")) });
        // The institution code expected below, 2717654321, is this line's fields 27, 1 and 7654321
        // run together, and it matches no configured certificate.
        var other = await Post(factory, "signature/prescription/sign", new { token, csvData = Stub.Base64("1,27,1,7654321,他院\n") });

        Assert.True(own.IsSuccess);
        Assert.False(other.IsSuccess);
        // StatusCode stays null here, whereas the bad-token case gets "1" in it.
        Assert.Null(other.StatusCode);
        Assert.Equal("証明書が見つかりません。医療機関コード：2717654321", other.StatusMessage);
        // The diagnostics' client is made without a default certificate too.
        Assert.NotNull(factory.Services.GetRequiredService<IHttpClientFactory>().CreateClient("signed"));
    }

    [Fact]
    public async Task CorsFollowsTheSettings()
    {
        // Without an Origin and a requested method this would not be a CORS preflight.
        var request = new HttpRequestMessage(HttpMethod.Options, "signature/prescription/sign");
        request.Headers.Add("Origin", "http://client.example");
        request.Headers.Add("Access-Control-Request-Method", "POST");

        var response = await _factory.CreateClient().SendAsync(request);

        Assert.Equal(HttpStatusCode.NoContent, response.StatusCode);
        Assert.Equal("*", response.Headers.GetValues("Access-Control-Allow-Origin").Single());
    }

    /// <summary>
    /// Each call creates a new client from the given factory, so a test's own derived factory
    /// decides the settings.
    /// </summary>
    private static async Task<SignResponse> Post(WebApplicationFactory<RemoteSignatureClientService.Program> factory, string uri, object request)
    {
        var response = await factory.CreateClient().PostAsJsonAsync(uri, request);
        response.EnsureSuccessStatusCode();
        return await response.Content.ReadFromJsonAsync<SignResponse>();
    }
}
