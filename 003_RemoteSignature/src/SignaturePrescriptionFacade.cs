/*
 * Turns prescription CSV into a PrescriptionXml signed by the remote server. Sign normalizes line
 * endings, Base64-encodes the CSV into PrescriptionDocument and digests that element. It then adds
 * the clinic name and code from the CSV and posts to the prescription sign endpoint. The response
 * sets SignStatus, and a non-empty SignedXmlData becomes PrescriptionSign. Errors are logged and
 * rethrown.
 */
using NLog;
using RemoteSignature.Extensions;
using System;
using System.Linq;

namespace RemoteSignature
{
    public class SignaturePrescriptionFacade
    {
        private const string SignatureMethodUri = "v1/Signature/Prescription/Sign";
        protected RemoteSignatureConfiguration Configuration { get; set; }

        /// <summary>
        /// 署名遠隔APIへのアクセスFacade
        /// </summary>
        /// <param name="configuration">署名遠隔サーバのURIとクライアント証明書をまとめたConfiguration</param>
        public SignaturePrescriptionFacade(RemoteSignatureConfiguration configuration)
        {
            Configuration = configuration;
        }

        private static readonly ILogger _logger = LogManager.GetCurrentClassLogger();

        public PrescriptionXml Sign(Token token, string prescriptionCsv)
        {
            _logger.Info("【電子処方箋（処方）XML作成_開始】");
            _logger.Debug("【電子処方箋（処方）XML作成_引数】\nトークン：{0}\n有効期限：{1}", token?.Original == null ? null : "********", token?.ExpiresAt);
            _logger.Trace("【電子処方箋（処方）XML作成_引数】\n処方箋データ：{0}", prescriptionCsv);
            // Only the CSV is checked. A null token fails at token.Original inside the try, where
            // it is logged and rethrown.
            if (string.IsNullOrEmpty(prescriptionCsv))
            {
                throw new ArgumentNullException(nameof(prescriptionCsv) + "のデータがありません");
            }
            try
            {
                var base64Prescription = EncodeBase64Data(prescriptionCsv);
                var result = new PrescriptionXml();
                result.SetPrescriptionData(base64Prescription);

                var digest = result.GetPrescriptionDocumentDigestValue();

                var request = new SignatureRequest
                {
                    Token = token.Original,
                    Digest = digest,
                };
                FillInstitute(request, prescriptionCsv);

                var signatureResult = GetSignedXml(request);
                result.SignStatus = new SignStatus(signatureResult);

                // Empty SignedXmlData leaves the prescription unsigned, with the outcome only in
                // SignStatus.
                if (!string.IsNullOrEmpty(signatureResult.SignedXmlData))
                {
                    result.SetPrescriptionSign(signatureResult.SignedXmlData.Base64ToUtf());
                }
                _logger.Info("【電子処方箋（処方）XML作成_終了】");
                return result;
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "【電子処方箋（処方）XML作成_エラー】");
                throw;
            }
        }

        private void FillInstitute(SignatureRequest request, string prescriptionCsv)
        {
            // Matches only a first field of exactly 1, so lines starting with 11 are skipped. The
            // name is field 4, and the code joins fields 3, 1 and 2. For example,
            // 1,13,1,1234567,Clinic gives Clinic and 1234567-13-1.
            var institution = SignatureFacadeUtility.FindRecord(prescriptionCsv, "1");
            if (institution == null)
            {
                // Without that line, the institution fields in the request stay unset.
                _logger.Warn("病院・クリニック（処方）の医療機関情報が取得出来ませんでした");
                return;
            }
            request.InstitutionName = institution.ElementAtOrDefault(4) ?? "";   // 医療機関名
            request.InstitutionCode = institution.GetInstitutionCode(3, 1, 2);
        }

        private SignatureResponse GetSignedXml(SignatureRequest request)
        {
            var webApiRequest = new WebApiRequest(
                Configuration.Uri,
                Configuration.HttpClientFactory
            );
            return webApiRequest.Post<SignatureRequest, SignatureResponse>
                (SignatureMethodUri, request);
        }
        private string EncodeBase64Data(string prescritionCsv)
        {
            // CRLF is replaced before a lone CR, so each line break becomes one LF.
            return prescritionCsv.Replace("\r\n", "\n").Replace("\r", "\n").UtfToBase64();
        }
    }
}
