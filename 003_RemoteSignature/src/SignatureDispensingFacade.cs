/*
 * Turns dispensing CSV text, optionally with a signed prescription, into a DispensingXml signed by
 * the remote server. Sign normalizes line endings and Base64-encodes the CSV. It then builds the
 * document with the prescription reference before the data, digests #Dispensing, and posts the
 * token, digest and pharmacy details to the dispensing sign endpoint. The response sets
 * SignStatus, and a non-empty SignedXmlData is decoded and attached as DispensingSign. With empty
 * data the document is returned unsigned, so callers must read SignStatus.
 */
using NLog;
using RemoteSignature.Extensions;
using System;
using System.Linq;

namespace RemoteSignature
{
    public class SignatureDispensingFacade
    {
        private const string SignatureMethodUri = "v1/Signature/Dispensing/Sign";
        /// <summary>
        /// Virtual so a subclass can supply a different configuration.
        /// </summary>
        protected virtual RemoteSignatureConfiguration Configuration { get; set; }

        /// <summary>
        /// 署名遠隔APIへのアクセスFacade
        /// </summary>
        /// <param name="configuration">署名遠隔サーバのURIとクライアント証明書をまとめたConfiguration</param>
        public SignatureDispensingFacade(RemoteSignatureConfiguration configuration)
        {
            Configuration = configuration;
        }

        private static readonly ILogger _logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// 電子処方箋（調剤）に署名したXMLを作成
        /// </summary>
        /// <param name="token">Tokenインスタンズ</param>
        /// <param name="dispensingCsv">調剤データCSV(Shift-JIS).習得引数で調剤管理番号を先にセットしてください</param>
        /// <returns></returns>
        public DispensingXml Sign(Token token, string dispensingCsv)
        {
            // The cast selects the string overload; a bare null would match both the string and
            // the PrescriptionXml overloads.
            return Sign(token, dispensingCsv, (string)null);
        }

        /// <summary>
        /// 電子処方箋（調剤）に署名したXMLを作成
        /// </summary>
        /// <param name="token">Tokenインスタンズ</param>
        /// <param name="dispensingCsv">調剤データCSV(Shift-JIS).習得引数で調剤管理番号を先にセットしてください</param>
        /// <param name="prescriptionXml">署名した電子処方箋XML</param>
        /// <exception cref="ArgumentException">入力エラー</exception>
        /// <returns></returns>
        public DispensingXml Sign(Token token, string dispensingCsv, PrescriptionXml prescriptionXml)
        {
            _logger.Info("【電子処方箋（調剤）XML作成_開始】");
            // The token value is masked; only its presence and its expiry are logged.
            _logger.Debug("【電子処方箋（調剤）XML作成_引数】\nトークン：{0}\n有効期限：{1}", token?.Original == null ? null : "********", token?.ExpiresAt);
            _logger.Trace("【電子処方箋（調剤）XML作成_引数】\n調剤データ：{0}", dispensingCsv);
            // A missing PrescriptionXml object is rejected here. By contrast, an empty string in
            // the string overload just omits the reference.
            if (prescriptionXml == null)
            {
                throw new ArgumentNullException(nameof(prescriptionXml) + "のデータがありません");
            }
            try
            {
                var result = Sign(token, dispensingCsv, prescriptionXml.ToXml());
                _logger.Info("【電子処方箋（調剤）XML作成_終了】");
                return result;
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "【電子処方箋（調剤）XML作成_エラー】");
                throw;
            }
        }

        /// <summary>
        /// 電子処方箋（調剤）に署名したXMLを作成
        /// </summary>
        /// <param name="token">Tokenインスタンズ</param>
        /// <param name="dispensingCsv">調剤データCSV(Shift-JIS).習得引数で調剤管理番号を先にセットしてください</param>
        /// <param name="prescriptionXmlString">署名した電子処方箋XML文字列</param>
        /// <exception cref="ArgumentException">入力エラー</exception>
        /// <returns></returns>
        public DispensingXml Sign(Token token, string dispensingCsv, string prescriptionXmlString)
        {
            _logger.Info("【電子処方箋（調剤）XML作成_開始】");
            _logger.Debug("【電子処方箋（調剤）XML作成_引数】\nトークン：{0}\n有効期限：{1}", token?.Original == null ? null : "********", token?.ExpiresAt);
            _logger.Trace("【電子処方箋（調剤）XML作成_引数】\n調剤データ：{0}\n電子処方箋：{1}", dispensingCsv, prescriptionXmlString);
            // Only the CSV is checked. A null token passes the null-conditional logging but fails
            // at token.Original inside the try, where it is logged and rethrown.
            if (string.IsNullOrEmpty(dispensingCsv))
            {
                throw new ArgumentNullException(nameof(dispensingCsv) + "のデータがありません");
            }
            try
            {
                var result = new DispensingXml();
                var base64Dispensing = EncodeBase64Data(dispensingCsv);
                // The reference must be in place before the digest, because the #Dispensing digest
                // covers ReferencePrescription as well as DispensingDocument.
                result.SetReferencePrescription(prescriptionXmlString);
                result.SetDispensingData(base64Dispensing);

                var digest = result.GetDispensingDigestValue();

                var request = new SignatureRequest()
                {
                    Token = token.Original,
                    Digest = digest,
                };
                FillInstitute(request, dispensingCsv);

                var signatureResult = GetSignedXml(request);
                result.SignStatus = new SignStatus(signatureResult);

                // Empty SignedXmlData leaves the result unsigned, and the outcome shows only in
                // SignStatus.
                if (!string.IsNullOrEmpty(signatureResult.SignedXmlData))
                {
                    result.SetDispensingSign(signatureResult.SignedXmlData.Base64ToUtf());
                }
                _logger.Info("【電子処方箋（調剤）XML作成_終了】");
                return result;
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "【電子処方箋（調剤）XML作成_エラー】");
                throw;
            }
        }
        private void FillInstitute(SignatureRequest request, string dispensingCsv)
        {
            // Uses the first CSV line whose first field is exactly 11. The name is field 1, and
            // the code joins fields 2, 3 and 4 with hyphens. For example, 11,Pharmacy,13,4,1234567
            // gives Pharmacy and 13-4-1234567, while 11,Pharmacy,13 gives the code 13--.
            var institution = SignatureFacadeUtility.FindRecord(dispensingCsv, "11");
            if (institution == null)
            {
                // Without that line, the request is sent with its institution fields left unset.
                _logger.Warn("薬局医療機関情報が取得出来ませんでした");
                return;
            }
            request.InstitutionName = institution.ElementAtOrDefault(1) ?? "";   // 施設名称
            request.InstitutionCode = institution.GetInstitutionCode(2, 3, 4);
        }

        private SignatureResponse GetSignedXml(SignatureRequest request)
        {
            // Each call creates a WebApiRequest from the configured URI and HttpClientFactory,
            // then posts to the relative dispensing path.
            var webApiRequest = new WebApiRequest(
                Configuration.Uri,
                Configuration.HttpClientFactory
            );
            return webApiRequest.Post<SignatureRequest, SignatureResponse>
                (SignatureMethodUri, request);
        }

        private string EncodeBase64Data(string dispensingCsv)
        {
            // CRLF is replaced before a lone CR, so text with a CRLF and a CR ends up with two
            // single LFs. The reverse order would turn each CRLF into two line feeds.
            return dispensingCsv.Replace("\r\n", "\n").Replace("\r", "\n").UtfToBase64();
        }
    }
}
