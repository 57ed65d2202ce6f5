/*
 * Tests the library facades, CertificateStore, Token and TokenVerifier against the running servers
 * reached through Stub. Every signing test shares one RemoteSignatureConfiguration holding the
 * client certificate from client.p12 and signs with a token from a fresh login. Each then checks
 * that every signature verifies and that the input text comes back out of the signed XML.
 */
using System.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.Pkcs;
using System.Security.Cryptography.X509Certificates;
using Xunit;

namespace RemoteSignature.Tests;

public class FacadeTests
{
    /// <summary>
    /// Static, so the certificate file is read once when the class is first used, and all tests
    /// share the result.
    /// </summary>
    private static readonly RemoteSignatureConfiguration Configuration = new(Stub.Uri, TakeClientCertificate());

    private static X509Certificate2 TakeClientCertificate()
    {
        var password = new SecureString();
        foreach (var c in "password")
        {
            password.AppendChar(c);
        }
        return new CertificateStore("client.p12").TakeCertificate(password);
    }

    [Fact]
    public void Prescription_IsSignedAndTheSavedFileVerifies()
    {
        var xml = new SignaturePrescriptionFacade(Configuration).Sign(new Token(Stub.Login()), Stub.Data("prescription.csv"));

        Assert.True(xml.SignStatus.IsSuccess);
        var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
        // The GUID file name is new, so this first write without force succeeds.
        xml.WriteTo(path);
        var saved = File.ReadAllText(path);
        Assert.Equal(new[] { true }, Stub.CheckSignatures(saved));
        Assert.Equal(Stub.Data("prescription.csv"), new PrescriptionXml(saved).PrescriptionData);
        // Without force an existing file is kept.
        Assert.Throws<IOException>(() => xml.WriteTo(path));
        File.Delete(path);
    }

    [Fact]
    public void Dispensing_WithASignedPrescription_CarriesBothValidSignatures()
    {
        var token = new Token(Stub.Login());
        var prescription = new SignaturePrescriptionFacade(Configuration).Sign(token, Stub.Data("prescription.csv"));

        // The signed prescription object itself is passed, not a file.
        var xml = new SignatureDispensingFacade(Configuration).Sign(token, Stub.Data("dispensing.csv"), prescription);

        Assert.True(xml.SignStatus.IsSuccess);
        using var stream = new MemoryStream();
        xml.WriteTo(stream);
        var saved = System.Text.Encoding.UTF8.GetString(stream.ToArray());
        Assert.Equal(new[] { true, true }, Stub.CheckSignatures(saved));
        Assert.Equal(Stub.Data("dispensing.csv"), new DispensingXml(saved).DispensingData);
    }

    [Fact]
    public void Document_IsSignedAndVerifies()
    {
        var xml = new SignatureDocumentFacade(Configuration).Sign(new Token(Stub.Login()), Stub.Data("document.json"));

        Assert.True(xml.SignStatus.IsSuccess);
        Assert.Equal(new[] { true }, Stub.CheckSignatures(xml.ToXml()));
        Assert.Equal(Stub.Data("document.json"), new DocumentXml(xml.ToXml()).DocumentData);
    }

    [Fact]
    public void ClientCertificate_IsTakenWithItsKey_WhenAChainCertificateComesFirst()
    {
        var now = DateTimeOffset.UtcNow;
        using var rsa = RSA.Create(2048);
        using var ca = new CertificateRequest("CN=Test CA", rsa, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1).CreateSelfSigned(now, now.AddDays(1));
        using var client = X509CertificateLoader.LoadPkcs12FromFile("client.p12", "password", X509KeyStorageFlags.Exportable);
        // The chain certificate carries a friendly name (BMPString "CA"), so it has its own alias
        // and, stored first, comes first among the aliases.
        var certificates = new Pkcs12SafeContents();
        // The chain certificate is added first and has no local key ID, so the first certificate
        // in the file is not the one with the key.
        certificates.AddCertificate(ca).Attributes.Add(new AsnEncodedData("1.2.840.113549.1.9.20", new byte[] { 0x1E, 4, 0, (byte)'C', 0, (byte)'A' }));
        // The same local key ID on the client certificate and on the key pairs them.
        var keyId = new Pkcs9LocalKeyId(new byte[] { 1 });
        certificates.AddCertificate(client).Attributes.Add(keyId);
        var keys = new Pkcs12SafeContents();
        keys.AddShroudedKey(client.GetRSAPrivateKey()!, "password", new PbeParameters(PbeEncryptionAlgorithm.Aes256Cbc, HashAlgorithmName.SHA256, 2048)).Attributes.Add(keyId);
        var builder = new Pkcs12Builder();
        builder.AddSafeContentsUnencrypted(certificates);
        builder.AddSafeContentsUnencrypted(keys);
        // The MAC seals the whole file with the same password that protects the key.
        builder.SealWithMac("password", HashAlgorithmName.SHA256, 2048);

        // The byte overload of TakeCertificate reads the built file from memory; NetworkCredential
        // only turns the plain password into a SecureString.
        var taken = CertificateStore.TakeCertificate(builder.Encode(), new System.Net.NetworkCredential("", "password").SecurePassword);

        // The thumbprint and HasPrivateKey together show that the keyed client certificate was
        // picked over the chain certificate that came first.
        Assert.Equal(client.Thumbprint, taken.Thumbprint);
        Assert.True(taken.HasPrivateKey);
    }

    [Fact]
    public void ForeignToken_FailsWithTheStandInsAnswerAndLeavesTheDocumentUnsigned()
    {
        // The foreign token still parses as a JWT, so the refusal comes from the server's answer,
        // not from Token.
        var foreign = new Token(Stub.ForeignToken());

        var xml = new SignaturePrescriptionFacade(Configuration).Sign(foreign, Stub.Data("prescription.csv"));

        Assert.False(xml.SignStatus.IsSuccess);
        Assert.Equal("1", xml.SignStatus.Code);
        Assert.Equal("トークンが不正です。", xml.SignStatus.Message);
        // A refused signing still yields a document, but with no signature in it.
        Assert.Empty(Stub.CheckSignatures(xml.ToXml()));
    }

    /// <summary>
    /// One hour ahead is valid, a minute ago is expired, and no exp at all counts as expired.
    /// </summary>
    [Theory]
    [InlineData(3600, false)]
    [InlineData(-60, true)]
    [InlineData(null, true)]
    public void Token_ReadsExpiryFromThePayload(int? expiresIn, bool expired)
    {
        // exp is computed in every case but left out of the payload when expiresIn is null.
        var exp = DateTimeOffset.UtcNow.AddSeconds(expiresIn ?? 0).ToUnixTimeSeconds();
        var text = expiresIn == null ? Stub.Jwt(new { sub = "id" }) : Stub.Jwt(new { sub = "id", exp });

        var token = new Token(text);

        Assert.Equal(text, token.Original);
        Assert.Equal(expiresIn == null ? null : DateTimeOffset.FromUnixTimeSeconds(exp), token.ExpiresAt);
        Assert.Equal(expired, token.Expired);
        Assert.False(token.IsEmpty);
    }

    /// <summary>
    /// No dot gives one part and one dot gives two, and the part count refuses both; "!!!" passes
    /// the count but is not Base64.
    /// </summary>
    [Theory]
    [InlineData("not a token")]
    [InlineData("a.b")]
    [InlineData("a.!!!.c")]
    public void Token_RefusesTextThatIsNotAJwt(string text)
    {
        Assert.ThrowsAny<Exception>(() => new Token(text));
    }

    [Fact]
    public void TokenVerifier_GetsTheSignedInToken_AndAfterLogoutSaysNotFound()
    {
        // A fresh id keeps this login apart from the other tests' tokens.
        var id = Guid.NewGuid().ToString("N");
        var text = Stub.Login(id);
        var verifier = new TokenVerifier(Stub.Uri);

        Assert.Equal(text, verifier.Get(id).Original);

        Stub.Logout(id);
        // After logout the server answers 404, which Get turns into this message.
        Assert.Equal("Token Not Found.", Assert.Throws<Exception>(() => verifier.Get(id)).Message);
    }
}
