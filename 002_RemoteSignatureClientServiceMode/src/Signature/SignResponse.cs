/*
 * Result of a signing call: success flag, status code and message, and the signed XML, all set
 * through the constructor.
 */
namespace RemoteSignatureClientService.Models.Signature;

public class SignResponse
{
    /// <summary>
    /// Assigns the arguments in the same order as they are declared. The properties remain settable
    /// afterwards.
    /// </summary>
    public SignResponse(bool isSuccess, string statusCode, string statusMessage, string signedXmlData)
    {
        this.IsSuccess = isSuccess;
        this.StatusCode = statusCode;
        this.StatusMessage = statusMessage;
        this.SignedXmlData = signedXmlData;
    }

    /// <summary>
    /// 処理の成否
    /// </summary>
    public bool IsSuccess { get; set; }

    /// <summary>
    /// レスポンス列挙多
    /// </summary>
    /// <seealso>RemoteSignature</seealso>

    public string StatusCode { get; set; }

    /// <summary>
    /// レスポンスメッセージ
    /// </summary>
    /// <seealso>RemoteSignature\セキュアモジュール</seealso>
    public string StatusMessage { get; set; }

    /// <summary>
    /// 署名済みXMLデータ
    /// </summary>
    public string SignedXmlData { get; set; }
}
