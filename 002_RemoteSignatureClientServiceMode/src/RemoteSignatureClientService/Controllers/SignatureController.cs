/*
 * Exposes three POST actions that sign prescription CSV, dispensing CSV or document JSON for a
 * client calling over HTTP. Each action decodes its Base64 input, asks the injected
 * RemoteSignatureHelper for the matching facade and token, and signs. It then hands the status and
 * writer to Sign, which turns the outcome into a SignResponse. Every failure, whether reported by
 * the signing call or thrown, becomes a SignResponse with false rather than an HTTP error.
 */
using System;
using System.IO;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using RemoteSignature;
using RemoteSignature.Extensions;
using RemoteSignatureClientService.Models;
using RemoteSignatureClientService.Models.Signature;

namespace RemoteSignatureClientService.Controllers;

/// <summary>
/// Signs for the client's WebApi mode. Data comes in as Base64 of UTF-8 text, and a success
/// answers the whole signed XML as Base64.
/// </summary>
[ApiController]
[Route("signature")]
public class SignatureController : ControllerBase
{
    private readonly RemoteSignatureHelper _helper;
    private readonly DebugHelper _debugHelper;
    private readonly ILogger<SignatureController> _logger;

    public SignatureController(RemoteSignatureHelper helper, DebugHelper debugHelper, ILogger<SignatureController> logger)
    {
        _helper = helper;
        _debugHelper = debugHelper;
        _logger = logger;
    }

    [HttpPost("prescription/sign")]
    public SignResponse PrescriptionSign(PrescriptionSignRequest request)
    {
        return Sign(() =>
        {
            var csv = request.CsvData.Base64ToUtf();
            // If no record "1" is found, the ?. chain gives null and the facade is made with an
            // empty institution code.
            var facade = _helper.CreatePrescriptionFacade(csv.FindRecord("1")?.GetInstitutionCode(1, 2, 3) ?? "");
            var xml = facade.Sign(_helper.CreateToken(request.Token), csv);
            return (xml.SignStatus, xml.WriteTo);
        });
    }

    [HttpPost("dispensing/sign")]
    public SignResponse DispensingSign(DispensingSignRequest request)
    {
        return Sign(() =>
        {
            var csv = request.CsvData.Base64ToUtf();
            var facade = _helper.CreateDispensingFacade(csv.FindRecord("11")?.GetInstitutionCode(2, 3, 4) ?? "");
            // The prescription XML is optional; when it is absent, null is passed instead of
            // decoding it.
            var xml = facade.Sign(_helper.CreateToken(request.Token), csv, request.PrescriptionXml?.Base64ToUtf());
            return (xml.SignStatus, xml.WriteTo);
        });
    }

    [HttpPost("document/sign")]
    public SignResponse DocumentSign(DocumentSignRequest request)
    {
        return Sign(() =>
        {
            // Documents carry no CSV, so this facade always gets an empty institution code.
            var facade = _helper.CreateDocumentFacade("");
            var xml = facade.Sign(_helper.CreateToken(request.Token), request.JsonData.Base64ToUtf());
            return (xml.SignStatus, xml.WriteTo);
        });
    }

    /// <summary>
    /// A failed signing answers its status; an exception answers its message and starts the
    /// network diagnostics.
    /// </summary>
    private SignResponse Sign(Func<(SignStatus Status, Action<Stream> WriteTo)> sign)
    {
        try
        {
            // Decoding runs inside sign, so malformed Base64 also ends in the catch below.
            var (status, writeTo) = sign();
            if (!status.IsSuccess)
            {
                return new SignResponse(false, status.Code, status.Message, null);
            }

            using var stream = new MemoryStream();
            writeTo(stream);
            return new SignResponse(true, status.Code, status.Message, Convert.ToBase64String(stream.ToArray()));
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "署名に失敗しました");
            _debugHelper.Log();
            // Code stays null here, which tells a thrown failure apart from one that the signing
            // server reported.
            return new SignResponse(false, null, ex.Message, null);
        }
    }
}
