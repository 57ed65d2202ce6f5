/*
 * Copies the code and message out of a SignatureResponse; IsSuccess compares the code exactly, so
 * a null code or any other text is a failure.
 */
namespace RemoteSignature
{
    /// <summary>
    /// 署名遠隔サーバの応答の状態。Code が "0" なら成功です
    /// </summary>
    public class SignStatus
    {
        internal SignStatus(SignatureResponse response)
        {
            Code = response.StatusCode;
            Message = response.StatusMessage;
        }

        public string Code { get; }

        public string Message { get; }

        public bool IsSuccess => Code == "0";
    }
}
