/*
 * Holds the bindable settings and state for a client that gets a token from a client adapter and
 * then signs prescription CSV, dispensing CSV or document text. Signing goes either through
 * RemoteSignature library facades built from a client certificate, optional proxy and sign server
 * URI, or by posting base64 JSON to a web API and decoding the signed XML it returns. The token
 * must be fetched first with FillToken or IsValidToken, because every sign method passes
 * CurrentToken and the web API ones read CurrentToken.Original. It also verifies the XML
 * signatures in signed files, validates them against a bundled schema, and opens the configured
 * browser for authentication pages and results.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RemoteSignature;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.Xml;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Schema;

namespace ExamplePublisherClient
{
    /// <summary>
    /// Every property setter goes through SetProperty from BindableBase rather than assigning its
    /// field directly.
    /// </summary>
    public class PublisherModel : BindableBase
    {
        public enum TypePublisher { None, Prescribe, Dispensing, Document };
        public enum TypeSingMode { None, Library, WebApi };

        /// <summary>
        /// Not loaded by Initialize or written by Save; it is used for the token lookup, the auth
        /// query string and the browser argument template.
        /// </summary>
        private string _secondaryCertId;
        private string _clientAdapterUri;
        private string _signServerUri;
        private string _signApiUri;

        // state
        private Token _currentToken;

        // data
        private TypePublisher _type;
        private TypeSingMode _signMode;
        private string _prescriptionCsv;
        /// <summary>
        /// When true, dispensing signing sends no prescription XML even if PrescriptionPath is set.
        /// </summary>
        private bool _unspecifiedPrescrition;
        private string _prescriptionPath;
        private string _dispensingCsv;
        private string _documentPath;

        /// <summary>
        /// Replaced on each VerifyXmlSchema call and appended to by ValidationEventHandler during
        /// document.Validate.
        /// </summary>
        private List<ValidationEventArgs> _validationEventList;

        public string SecondaryCertId
        {
            get { return _secondaryCertId; }
            set { SetProperty(ref _secondaryCertId, value); }
        }

        public string ClientAdapterUri
        {
            get { return _clientAdapterUri; }
            set { SetProperty(ref _clientAdapterUri, value); }
        }

        public string SignServerUri
        {
            get { return _signServerUri; }
            set { SetProperty(ref _signServerUri, value); }
        }

        public string SignApiUri
        {
            get { return _signApiUri; }
            set { SetProperty(ref _signApiUri, value); }
        }
        public Token CurrentToken
        {
            get { return _currentToken; }
            set { SetProperty(ref _currentToken, value); }
        }

        public TypePublisher Type
        {
            get { return _type; }
            set { SetProperty(ref _type, value); }
        }

        public TypeSingMode SingMode
        {
            get { return _signMode; }
            set { SetProperty(ref _signMode, value); }
        }

        public string PrescriptionCsv
        {
            get { return _prescriptionCsv; }
            set { SetProperty(ref _prescriptionCsv, value); }
        }

        public bool UnspecifiedPrescrition
        {
            get { return _unspecifiedPrescrition; }
            set { SetProperty(ref _unspecifiedPrescrition, value); }
        }

        public string PrescriptionPath
        {
            get { return _prescriptionPath; }
            set { SetProperty(ref _prescriptionPath, value); }
        }

        public string DispensingCsv
        {
            get { return _dispensingCsv; }
            set { SetProperty(ref _dispensingCsv, value); }
        }
        public string DocumentPath
        {
            get { return _documentPath; }
            set { SetProperty(ref _documentPath, value); }
        }

        /// <summary>
        /// Copies five persisted settings into the properties; Type and CurrentToken are not
        /// loaded, so change notifications are raised for them explicitly to let bindings read
        /// their current values.
        /// </summary>
        public void Initialize()
        {
            ClientAdapterUri = Properties.Settings.Default.ClientAdapterUri;
            SignServerUri = Properties.Settings.Default.SignServerUri;
            SignApiUri = Properties.Settings.Default.SignApiUri;
            PrescriptionCsv = Properties.Settings.Default.PrescriptionCsv;
            DispensingCsv = Properties.Settings.Default.DispensingCsv;
            OnPropertyChanged("Type");
            OnPropertyChanged("CurrentToken");
        }

        public void Save()
        {
            // Only these five values are compared; when all match, the settings file is not
            // rewritten, and SecondaryCertId, Type and the paths are never persisted here.
            if (Properties.Settings.Default.ClientAdapterUri == ClientAdapterUri &&
                Properties.Settings.Default.SignServerUri == SignServerUri &&
                Properties.Settings.Default.SignApiUri == SignApiUri &&
                Properties.Settings.Default.PrescriptionCsv == PrescriptionCsv &&
                Properties.Settings.Default.DispensingCsv == DispensingCsv)
            {
                return;
            }

            Properties.Settings.Default.ClientAdapterUri = ClientAdapterUri;
            Properties.Settings.Default.SignServerUri = SignServerUri;
            Properties.Settings.Default.SignApiUri = SignApiUri;
            Properties.Settings.Default.PrescriptionCsv = PrescriptionCsv;
            Properties.Settings.Default.DispensingCsv = DispensingCsv;
            Properties.Settings.Default.Save();
        }


        /// <summary>
        /// Refetches the token on every call, so each check contacts the client adapter; false for
        /// a missing or expired token.
        /// </summary>
        public bool IsValidToken()
        {
            FillToken();
            if (CurrentToken == null)
            {
                return false;
            }
            if (CurrentToken.Expired)
            {
                return false;
            }
            return true;
        }

        public void FillToken()
        {
            CurrentToken = GetToken();
        }

        private Token GetToken()
        {
            // A new verifier is built per call, and new Uri throws if ClientAdapterUri is null or
            // not an absolute URI.
            var verifier = new TokenVerifier(new Uri(ClientAdapterUri));
            return verifier.Get(SecondaryCertId);
        }

        public void LaunchAuthBrowser(string page)
        {
            var authUri = new Uri(new Uri(ClientAdapterUri).ToString() + page);
            var builder = new UriBuilder(authUri);
            builder.Query = "secondarycert-id=" + Uri.EscapeDataString(SecondaryCertId ?? string.Empty);
            this.StartUrl(builder.ToString());
        }

        /**
         * 環境設定で指定されているブラウザを起動する
         */
        private void StartUrl(string uri)
        {
            var args = Properties.Settings.Default.BrowserArgument;
            // Fills the {uri} and {secondarycert-id} placeholders of the configured argument
            // template; characters not allowed in file names are dropped from the id, so on
            // Windows "ab:c" becomes "abc".
            var argsFixed = args
                .Replace("{uri}", uri)
                .Replace("{secondarycert-id}",
                    new string((SecondaryCertId ?? string.Empty).Where(c => !Path.GetInvalidFileNameChars().Contains(c)).ToArray()));

            var startInfo = new ProcessStartInfo()
            {
                FileName = Properties.Settings.Default.Browser,
                Arguments = argsFixed,
            };

            // Returns as soon as the process starts; the browser is not awaited.
            Process.Start(startInfo);
        }

        /// <summary>
        /// Opens a file with the configured browser, bypassing the argument template; the quotes
        /// keep a path with spaces as one argument.
        /// </summary>
        public void LaunchXml(string path)
        {
            var startInfo = new ProcessStartInfo()
            {
                FileName = Properties.Settings.Default.Browser,
                Arguments = "\"" + path + "\"",
            };

            Process.Start(startInfo);
        }

        /// <summary>
        /// Builds a fresh certificate, proxy and configuration on each call and signs
        /// PrescriptionCsv with the current token.
        /// </summary>
        public PrescriptionXml PrescriptionSignLibrary()
        {
            var certificate = CreateClientCertificate(Properties.Settings.Default.ClientCertificatePath, Properties.Settings.Default.ClientCertificatePassword);

            var proxy = CreateProxy();
            var config = new RemoteSignatureConfiguration(new Uri(SignServerUri), certificate, proxy);
            var facade = new SignaturePrescriptionFacade(config);

            return facade.Sign(CurrentToken, PrescriptionCsv);
        }

        /// <summary>
        /// Returns null when no proxy server is configured; credentials are attached only when a
        /// proxy user is set.
        /// </summary>
        private WebProxy CreateProxy()
        {
            var settings = Properties.Settings.Default;
            if (string.IsNullOrEmpty(settings.ProxyServer))
            {
                return null;
            }
            var webProxy = new WebProxy(settings.ProxyServer);
            if (!string.IsNullOrEmpty(settings.ProxyUser))
            {
                // パスワードが空文字でも入力済みにする
                webProxy.Credentials = new NetworkCredential(settings.ProxyUser, settings.ProxyPassword);
            }
            return webProxy;
        }

        /// <summary>
        /// The CSV is sent as base64 of its UTF-8 bytes together with the raw token text.
        /// </summary>
        public byte[] PrescriptionSignWebApi()
        {
            var parameter = new JObject(
                new JProperty("token", CurrentToken.Original),
                new JProperty("csvData", ToBase64(PrescriptionCsv))
            );
            using (var client = new WebClient())
            {
                client.Headers[HttpRequestHeader.ContentType] = "application/json";
                client.Encoding = Encoding.UTF8;

                var url = SignApiUri + "signature/prescription/sign";
                var response = JObject.Parse(client.UploadString(url, parameter.ToString()));

                // A failed call becomes an exception whose message is statusMessage followed by
                // statusCode in parentheses, e.g. message "X" and code "12" give "X(12)".
                if (!response.SelectToken("isSuccess").Value<bool>())
                {
                    throw new Exception(string.Format("{0}({1})", response.SelectToken("statusMessage").Value<string>(), response.SelectToken("statusCode").Value<string>()));
                }

                var xml = response.SelectToken("signedXmlData").Value<string>();

                // signedXmlData is base64; the decoded bytes are returned as they are, leaving the
                // text encoding to the caller.
                return Convert.FromBase64String(xml);
            }
        }

        /// <summary>
        /// Same setup as prescription signing; the prescription file, if used, is read as UTF-8
        /// text, and null is passed when it is unspecified or no path is set.
        /// </summary>
        public DispensingXml DispensingSignLibrary()
        {
            var certificate = CreateClientCertificate(Properties.Settings.Default.ClientCertificatePath, Properties.Settings.Default.ClientCertificatePassword);

            var proxy = CreateProxy();

            var config = new RemoteSignatureConfiguration(new Uri(SignServerUri), certificate, proxy);
            var facade = new SignatureDispensingFacade(config);

            string prescriptionXml = null;
            if (!UnspecifiedPrescrition && !string.IsNullOrEmpty(PrescriptionPath))
            {
                prescriptionXml = File.ReadAllText(PrescriptionPath, Encoding.UTF8);
            }

            return facade.Sign(CurrentToken, DispensingCsv, prescriptionXml);
        }

        /// <summary>
        /// Same request and error contract as PrescriptionSignWebApi, with the dispensing endpoint
        /// and the parameters from CreateDispenseParameter.
        /// </summary>
        public byte[] DispensingSignWebApi()
        {
            var parameter = CreateDispenseParameter();
            using (var client = new WebClient())
            {
                client.Headers[HttpRequestHeader.ContentType] = "application/json";
                client.Encoding = Encoding.UTF8;

                var url = SignApiUri + "signature/dispensing/sign";
                var response = JObject.Parse(client.UploadString(url, parameter.ToString()));

                if (!response.SelectToken("isSuccess").Value<bool>())
                {
                    throw new Exception(string.Format("{0}({1})", response.SelectToken("statusMessage").Value<string>(), response.SelectToken("statusCode").Value<string>()));
                }

                var xml = response.SelectToken("signedXmlData").Value<string>();

                return Convert.FromBase64String(xml);
            }
        }
        public DocumentXml DocumentSignLibrary()
        {
            var certificate = CreateClientCertificate(Properties.Settings.Default.ClientCertificatePath, Properties.Settings.Default.ClientCertificatePassword);

            var proxy = CreateProxy();

            var config = new RemoteSignatureConfiguration(new Uri(SignServerUri), certificate, proxy);

            // The file is read before the facade is created, so a missing or unreadable file
            // throws before any signing call.
            string documentContents = File.ReadAllText(DocumentPath, Encoding.UTF8);
            var facade = new SignatureDocumentFacade(config);

            return facade.Sign(CurrentToken, documentContents);
        }

        /// <summary>
        /// The document file is read as UTF-8 text and re-encoded to base64 UTF-8, then sent in the
        /// "jsonData" field rather than "csvData".
        /// </summary>
        public byte[] DocumentSignWebApi()
        {
            string documentContents = File.ReadAllText(DocumentPath, Encoding.UTF8);

            var parameter = new JObject(
                new JProperty("token", CurrentToken.Original),
                new JProperty("jsonData", ToBase64(documentContents))
            );
            using (var client = new WebClient())
            {
                client.Headers[HttpRequestHeader.ContentType] = "application/json";
                client.Encoding = Encoding.UTF8;

                var url = SignApiUri + "signature/Document/sign";
                var response = JObject.Parse(client.UploadString(url, parameter.ToString()));

                if (!response.SelectToken("isSuccess").Value<bool>())
                {
                    throw new Exception(string.Format("{0}({1})", response.SelectToken("statusMessage").Value<string>(), response.SelectToken("statusCode").Value<string>()));
                }

                var xml = response.SelectToken("signedXmlData").Value<string>();

                return Convert.FromBase64String(xml);
            }
        }


        /// <summary>
        /// Unlike DispensingSignLibrary, the prescription file's raw bytes are base64-encoded
        /// unchanged; when it is skipped, prescriptionXml is sent as a JSON null.
        /// </summary>
        private JObject CreateDispenseParameter()
        {
            string prescriptionXml = null;
            if (!UnspecifiedPrescrition && !string.IsNullOrEmpty(PrescriptionPath))
            {
                prescriptionXml = Convert.ToBase64String(File.ReadAllBytes(PrescriptionPath));
            }
            return new JObject(
                new JProperty("token", CurrentToken.Original),
                new JProperty("csvData", ToBase64(DispensingCsv)),
                new JProperty("prescriptionXml", prescriptionXml)
            );
        }

        /// <summary>
        /// Throws ArgumentNullException when value is null, e.g. an unset CSV.
        /// </summary>
        private string ToBase64(string value)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(value));
        }

        /// <summary>
        /// The password is copied character by character into a SecureString before the store is
        /// asked for the certificate; a null password throws in the loop.
        /// </summary>
        private static X509Certificate2 CreateClientCertificate(string path, string password)
        {
            CertificateStore store = new CertificateStore(path);

            var securePassword = new SecureString();
            foreach (var c in password)
            {
                securePassword.AppendChar(c);
            }
            return store.TakeCertificate(securePassword);
        }

        public IEnumerable<SignVerifyResult> VerifySingedXml(string path)
        {
            var document = new XmlDocument();
            // Whitespace is kept because signature digests cover it; a reformatted document would
            // fail CheckSignature.
            document.PreserveWhitespace = true;
            document.Load(path);

            return VerifySingedXml(document);
        }

        /// <summary>
        /// A lazy iterator: nothing is checked until the result is enumerated, and a document with
        /// no XMLDSig Signature elements yields an empty sequence.
        /// </summary>
        public IEnumerable<SignVerifyResult> VerifySingedXml(XmlDocument document)
        {
            var signedNodeList = document.GetElementsByTagName("Signature", "http://www.w3.org/2000/09/xmldsig#");
            if (signedNodeList == null || signedNodeList.Count <= 0)
            {
                yield break;
            }

            foreach (XmlNode node in signedNodeList)
            {
                // Each Signature element gets its own SignedXml over the whole document, so
                // references anywhere in it can resolve.
                var signedXml = new SignedXml(document);
                signedXml.LoadXml((XmlElement)node);
                var id = GetIdValue(node);
                // Checks the signature with the key carried in the signature's KeyInfo; the result
                // says nothing about trust in that key's certificate.
                var verify = signedXml.CheckSignature();
                yield return new SignVerifyResult()
                {
                    Id = id,
                    Verify = verify,
                };
            }
        }

        /// <summary>
        /// Returns the Id attribute's value, or an empty string when the element has none.
        /// </summary>
        private string GetIdValue(XmlNode node)
        {
            if (node.Attributes["Id"] == null)
            {
                return string.Empty;
            }
            return node.Attributes["Id"].Value;
        }

        /// <summary>
        /// Returns every error and warning reported against the chosen schema; an empty array means
        /// the document validated.
        /// </summary>
        public ValidationEventArgs[] VerifyXmlSchema(string path)
        {
            var document = new XmlDocument();
            document.Load(path);

            using var reader = new XmlTextReader(this.GetXmlSchemaPath(document));
            // With a null handler, a malformed schema throws here instead of being reported.
            XmlSchema xsd = XmlSchema.Read(reader, null);

            XmlSchemaSet schemaSet = new XmlSchemaSet();
            schemaSet.Add(xsd);
            document.Schemas.Add(schemaSet);

            this._validationEventList = new List<ValidationEventArgs>();
            ValidationEventHandler validationEvent = new ValidationEventHandler(this.ValidationEventHandler);

            // Because a handler is passed, Validate reports each problem to it rather than
            // throwing on the first error.
            document.Validate(validationEvent);

            return this._validationEventList.ToArray();

        }

        private void ValidationEventHandler(Object sender, ValidationEventArgs e)
        {
            this._validationEventList.Add(e);
        }

        /// <summary>
        /// The XPath has no namespace manager, so only a non-namespaced root Document with a
        /// Prescription or Dispensing child matches; Prescription is checked first, and anything
        /// else throws InvalidOperationException.
        /// </summary>
        private string GetXmlSchemaPath(XmlDocument document)
        {
            if (document.SelectSingleNode("/Document/Prescription") != null)
            {
                return @"resources\xsd\EP.xsd";
            }
            if (document.SelectSingleNode("/Document/Dispensing") != null)
            {
                return @"resources\xsd\ED.xsd";
            }
            throw new InvalidOperationException();
        }
    }
}
