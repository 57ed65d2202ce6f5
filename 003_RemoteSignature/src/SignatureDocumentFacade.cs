/*
 * Turns a FHIR document JSON string into a DocumentXml signed by the remote server. Sign
 * normalizes line endings and Base64-encodes the JSON into FHIRDocument, then digests that
 * element. It fills institution details from the JSON bundle and posts the request to the document
 * sign endpoint. The response becomes SignStatus, and a non-empty SignedXmlData is decoded and
 * attached as FHIRDocumentSign. Any exception, including a JSON parse failure, is logged and
 * rethrown.
 */
using NLog;
using Newtonsoft.Json.Linq;
using RemoteSignature.Extensions;
using System;
using System.Linq;

namespace RemoteSignature
{
    public class SignatureDocumentFacade
    {
        private const string SignatureMethodUri = "v1/Signature/Document/Sign";
        protected RemoteSignatureConfiguration Configuration { get; set; }

        /// <summary>
        /// 署名遠隔APIへのアクセスFacade
        /// </summary>
        /// <param name="configuration">署名遠隔サーバのURIとクライアント証明書をまとめたConfiguration</param>
        public SignatureDocumentFacade(RemoteSignatureConfiguration configuration)
        {
            Configuration = configuration;
        }

        private static readonly ILogger _logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// 電子署名（文書情報）に署名したXMLを作成
        /// </summary>
        /// <param name="token">Tokenインスタンズ</param>
        /// <param name="documentJson">文書情報JSON</param>
        /// <returns></returns>
        public DocumentXml Sign(Token token, string documentJson)
        {
            _logger.Info("【電子署名（文書情報）XML作成_開始】");
            _logger.Debug("【電子署名（文書情報）XML作成_引数】\nトークン：{0}\n有効期限：{1}", token?.Original == null ? null : "********", token?.ExpiresAt);
            _logger.Trace("【電子署名（文書情報）XML作成_引数】\n文書情報データ：{0}", documentJson);
            // Only the JSON is checked; a null token fails at token.Original inside the try.
            if (string.IsNullOrEmpty(documentJson))
            {
                throw new ArgumentNullException(nameof(documentJson) + "のデータがありません");
            }
            try
            {
                var base64Document = EncodeBase64Data(documentJson);
                var result = new DocumentXml();
                result.SetDocumentData(base64Document);

                var digest = result.GetDocumentDigestValue();

                var request = new SignatureRequest()
                {
                    Token = token.Original,
                    Digest = digest,
                };
                // JObject.Parse runs here, after the digest. Malformed JSON throws and aborts Sign
                // before any request is sent.
                FillInstitute(request, documentJson);

                var signatureResult = GetSignedXml(request);
                result.SignStatus = new SignStatus(signatureResult);

                // With empty SignedXmlData the document is returned unsigned, and only SignStatus
                // reports the outcome.
                if (!string.IsNullOrEmpty(signatureResult.SignedXmlData))
                {
                    result.SetDocumentSign(signatureResult.SignedXmlData.Base64ToUtf());
                }
                _logger.Info("【電子署名（文書情報）XML作成_終了】");
                return result;
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "【電子署名（文書情報）XML作成_エラー】");
                throw;
            }
        }

        private void FillInstitute(SignatureRequest request, string documentJson)
        {
            // Follows the bundle in steps: the first entry whose resource is a Composition, then
            // its first author of type Organization, then the entry whose fullUrl equals that
            // author's reference. For example, a reference of urn:uuid:a matches the entry with
            // fullUrl urn:uuid:a.
            var jobj = JObject.Parse(documentJson);
            var resourceTypeCompositionEntry = jobj["entry"]?.FirstOrDefault(x =>
                (string)x["resource"]?["resourceType"] == "Composition"
            );
            // Each missing step logs a warning and returns, leaving the request's institution
            // fields unset.
            if (resourceTypeCompositionEntry == null)
            {
                _logger.Warn("resourceType=Composition が見つかりませんでした");
                return;
            }
            var reference = resourceTypeCompositionEntry["resource"]?["author"]?.FirstOrDefault(x =>
                (string)x["type"] == "Organization"
            )?["reference"];
            if (reference == null)
            {
                _logger.Warn("author.type=Organization: referenceが見つかりませんでした");
                return;
            }
            var hospitalEntry = jobj["entry"]?.FirstOrDefault(x =>
                (string)x["fullUrl"] == (string)reference
            );
            if (hospitalEntry == null)
            {
                _logger.Warn("病院・クリニック（文書情報）の医療機関情報が取得出来ませんでした");
                return;
            }
            // The name and the first identifier value fall back to empty strings when absent.
            request.InstitutionName = (string)hospitalEntry.SelectToken("resource.name") ?? "";
            request.InstitutionCode = (string)hospitalEntry.SelectToken("resource.identifier[0].value") ?? "";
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

        private string EncodeBase64Data(string documentJson)
        {
            // CRLF is replaced first, then any lone CR, so every line break becomes a single LF
            // before encoding.
            return documentJson.Replace("\r\n", "\n").Replace("\r", "\n").UtfToBase64();
        }
    }
}
